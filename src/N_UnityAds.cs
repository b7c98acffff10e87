/*
 * Adapts Unity Ads interstitials to IAds; Instance lazily makes the one wrapper and initialises
 * Unity Ads once with AdsConfig.UnityAdAdID, before any load or show.
 */
using UnityEngine.Advertisements;

public class N_UnityAds : IAds
{
	private static N_UnityAds _instance = null;

	public static N_UnityAds Instance ()
	{
		if (_instance == null) {
			_instance = new N_UnityAds ();
			_instance.ini ();
		}
		return _instance;
	}

	#region IAds implementation

	public void ini ()
	{
		UnityAds.Init (AdsConfig.UnityAdAdID);
	}

	public void LoadAds ()
	{
		UnityAds.LoadInterstitial ();
	}

	public void ShowAds ()
	{
		UnityAds.ShowInterstitial ();
	}

	public bool IsAviableIntersitial ()
	{
		return UnityAds.IsInterstitialReady ();
	}

	#endregion
}
