/// <summary>
/// Common face of the ad networks' interstitials: init, load, show, readiness.
/// </summary>
public interface IAds
{
	void ini ();

	void LoadAds ();

	void ShowAds ();

	bool IsAviableIntersitial ();
}
