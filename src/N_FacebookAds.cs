/*
 * Wraps an Audience Network interstitial as one shared IAds object: Instance creates it once and
 * rebinds it to the latest GameObject, LoadAds requests an ad unless one is ready, the load
 * callback sets hasAd, and ShowAds clears that flag before showing.
 */
using UnityEngine;
using AudienceNetwork;

public class N_FacebookAds : IAds
{

	public bool hasAd = false;
	private InterstitialAd _facebookAd;


	GameObject _gameobject;
	public N_FacebookAds (GameObject gameobject)
	{
		_gameobject = gameobject;

	}

	public static N_FacebookAds Instance (GameObject gameObject)
	{
		if (_instance == null) {
			_instance = new N_FacebookAds (gameObject);
			_instance.ini ();
		}
		// Runs on every call, so the newest caller's GameObject is the one the next LoadAds
		// registers.
		_instance.setGameOject (gameObject);
		return _instance;
	}

	public void setGameOject (GameObject gameobject)
	{
		_gameobject = gameobject;
	}

	private static N_FacebookAds _instance = null;

	#region IAds implementation

	public void ini ()
	{
	}

	public void LoadAds ()
	{
		if (IsAviableIntersitial ()) {
			return;
		}
		_facebookAd = new InterstitialAd (AdsConfig.FacebookAdID);
		_facebookAd.Register (_gameobject);

		// Sets the flag on the object from Instance, which is this one when it was created through
		// Instance.
		_facebookAd.InterstitialAdDidLoad = (delegate() {
			Instance(_gameobject).hasAd = true;
		});
		_facebookAd.InterstitialAdDidFailWithError = (delegate(string error) {
			
		});
		_facebookAd.LoadAd ();
	}

	public void ShowAds ()
	{
		hasAd = false;
		// Needs an earlier LoadAds, which assigns _facebookAd.
		_facebookAd.Show ();
	}

	public bool IsAviableIntersitial ()
	{
		return hasAd;
	}

	#endregion
}
