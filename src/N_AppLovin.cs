/*
 * Adapts AppLovin's static interstitial calls to IAds; Instance builds one shared wrapper on first
 * use and runs ini on it, so Init happens once.
 */
using AppLovinSDK;

public class N_AppLovin : IAds
{
	private static N_AppLovin _instance = null;

	public static N_AppLovin Instance ()
	{
		if (_instance == null) {
			_instance = new N_AppLovin ();
			_instance.ini ();
		}
		return _instance;
	}

	#region IAds implementation

	public void ini ()
	{
		AppLovin.Init ();
	}

	public void LoadAds ()
	{
		AppLovin.LoadInterstitial ();
	}

	public void ShowAds ()
	{
		AppLovin.ShowInterstitial ();
	}

	public bool IsAviableIntersitial ()
	{
		return AppLovin.IsInterstitialReady ();
	}

	#endregion
}
