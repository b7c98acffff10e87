// Stand-ins for the ad SDKs' interstitials: Facebook's Audience Network (AudienceNetwork), Unity Ads
// (UnityEngine.Advertisements), Chartboost, StartApp, AppLovin and IronSource. Nothing is fetched or
// shown: once started, loading makes an ad ready at once, and showing logs the network's name and
// uses the ad up.
using System;
using UnityEngine;

class StandInInterstitial
{
	readonly string network;
	bool started;
	public bool ready;

	public StandInInterstitial (string network)
	{
		this.network = network;
	}

	public void Start (string key) => started = true;

	public void Load ()
	{
		ready = started;
		Debug.Log ("ad: " + network + (ready ? " interstitial loaded" : " not started"));
	}

	public void Show ()
	{
		if (ready)
			Debug.Log ("ad: " + network + " interstitial shown");
		ready = false;
	}
}

// One static interstitial for each SDK class that derives from it.
public class InterstitialSdk<T>
{
	static readonly StandInInterstitial ad = new StandInInterstitial (typeof (T).Name);

	public static void Init (string key = null) => ad.Start (key);

	public static void LoadInterstitial () => ad.Load ();

	public static bool IsInterstitialReady () => ad.ready;

	public static void ShowInterstitial () => ad.Show ();
}

namespace UnityEngine.Advertisements
{
	public class UnityAds : InterstitialSdk<UnityAds>
	{
	}
}

namespace ChartboostSDK
{
	public class Chartboost : InterstitialSdk<Chartboost>
	{
	}
}

namespace StartAppSDK
{
	public class StartApp : InterstitialSdk<StartApp>
	{
	}
}

namespace AppLovinSDK
{
	public class AppLovin : InterstitialSdk<AppLovin>
	{
	}
}

namespace IronSourceSDK
{
	public class IronSource : InterstitialSdk<IronSource>
	{
	}
}

namespace AudienceNetwork
{
	public class InterstitialAd
	{
		readonly StandInInterstitial ad = new StandInInterstitial ("Facebook");
		public Action InterstitialAdDidLoad;
		public Action<string> InterstitialAdDidFailWithError;

		public InterstitialAd (string placementId)
		{
			ad.Start (placementId);
		}

		// The callbacks run at once, on the caller's side, so the object is not needed.
		public void Register (GameObject gameObject)
		{
		}

		public void LoadAd ()
		{
			ad.Load ();
			InterstitialAdDidLoad?.Invoke ();
		}

		public void Show () => ad.Show ();
	}
}
