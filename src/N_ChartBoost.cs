/*
 * Adapts Chartboost's static interstitial API to IAds. Instance creates the single wrapper lazily
 * and calls ini once before handing it out.
 */
using ChartboostSDK;

public class N_ChartBoost : IAds
{
	private static N_ChartBoost _instance = null;

	public static N_ChartBoost Instance ()
	{
		if (_instance == null) {
			_instance = new N_ChartBoost ();
			_instance.ini ();
		}
		return _instance;
	}

	#region IAds implementation

	public void ini ()
	{
		Chartboost.Init ();
	}

	public void LoadAds ()
	{
		Chartboost.LoadInterstitial ();
	}

	public void ShowAds ()
	{
		Chartboost.ShowInterstitial ();
	}

	public bool IsAviableIntersitial ()
	{
		return Chartboost.IsInterstitialReady ();
	}

	#endregion
}
