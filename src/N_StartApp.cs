/*
 * Adapts StartApp's static interstitial calls to IAds, with one wrapper created on the first
 * Instance call, which also initialises the SDK.
 */
using StartAppSDK;

public class N_StartApp : IAds
{
	private static N_StartApp _instance = null;

	public static N_StartApp Instance ()
	{
		if (_instance == null) {
			_instance = new N_StartApp ();
			_instance.ini ();
		}
		return _instance;
	}

	#region IAds implementation

	public void ini ()
	{
		StartApp.Init ();
	}

	public void LoadAds ()
	{
		StartApp.LoadInterstitial ();
	}

	public void ShowAds ()
	{
		StartApp.ShowInterstitial ();
	}

	public bool IsAviableIntersitial ()
	{
		return StartApp.IsInterstitialReady ();
	}

	#endregion
}
