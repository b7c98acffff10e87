/*
 * Adapts IronSource's static interstitial API to IAds; the lazily created single instance
 * initialises the SDK once, with the key AdsConfig.IronSource.
 */
using IronSourceSDK;

public class N_IronSorce : IAds
{
	private static N_IronSorce _instance = null;

	public static N_IronSorce Instance ()
	{
		if (_instance == null) {
			_instance = new N_IronSorce ();
			_instance.ini ();
		}
		return _instance;
	}

	#region IAds implementation

	public void ini ()
	{
		IronSource.Init (AdsConfig.IronSource);
	}

	public void LoadAds ()
	{
		IronSource.LoadInterstitial ();
	}

	public void ShowAds ()
	{
		IronSource.ShowInterstitial ();
	}

	public bool IsAviableIntersitial ()
	{
		return IronSource.IsInterstitialReady ();
	}

	#endregion
}
