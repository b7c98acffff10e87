/*
 * Checks that the factory builds the expected wrapper for every network the config lists. It also
 * checks that each wrapper's interstitial is available once loaded and used up once shown, reading
 * the console output that Output.Of captures. A second test checks that Facebook's wrapper skips
 * loading while it holds an ad and loads again after showing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AdsTests
{
	[Fact]
	public void EveryNetworkLoadsReportsAndShowsItsInterstitial ()
	{
		var networks = new Dictionary<NetworkType, Type> {
			[NetworkType.Facebook] = typeof (N_FacebookAds),
			[NetworkType.AppLovin] = typeof (N_AppLovin),
			[NetworkType.UnityAd] = typeof (N_UnityAds),
			[NetworkType.Ironsorce] = typeof (N_IronSorce),
			[NetworkType.ChartBoost] = typeof (N_ChartBoost),
			[NetworkType.StartaApp] = typeof (N_StartApp),
			[NetworkType.Orgy] = typeof (N_StartApp),
		};
		// The config's list must hold exactly these keys, compared element by element in order.
		Assert.Equal (AdsConfig.NetWorks (), networks.Keys);
		foreach (var (type, wrapper) in networks) {
			IAds ads = NetworkFactory.Network (type, new GameObject ("ads"));
			Assert.IsType (wrapper, ads);
			ads.LoadAds ();
			Assert.True (ads.IsAviableIntersitial ());
			Assert.Contains ("interstitial shown", Output.Of (ads.ShowAds));
			Assert.False (ads.IsAviableIntersitial ());
		}
	}

	[Fact]
	public void FacebookKeepsALoadedAd ()
	{
		IAds facebook = NetworkFactory.Network (NetworkType.Facebook, new GameObject ("ads"));
		facebook.LoadAds ();
		// A second load while an ad is held writes nothing.
		Assert.Equal ("", Output.Of (facebook.LoadAds));
		facebook.ShowAds ();
		Assert.Contains ("Facebook interstitial loaded", Output.Of (facebook.LoadAds));
	}
}
