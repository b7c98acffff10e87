/*
 * Holds static ad-network identifiers read by the network wrappers, such as the Facebook placement
 * ID, and builds the ordered list of networks to use.
 */
using UnityEngine;
using System.Collections.Generic;

public class AdsConfig:MonoBehaviour
{
	public static string AirpushAdID = string.Empty;
	public static string AirpushAPIKey = string.Empty;
	public static string UnityAdAdID = "YOUR_UNITY_ADS_GAME_ID";
	public static string FacebookAdID = "YOUR_FACEBOOK_PLACEMENT_ID";
	public static string IronSource = "YOUR_IRONSOURCE_APP_KEY";
	public static string privacyLink = "https://privacy-policy.example/";
	/// <summary>
	/// Builds a new list on each call, so callers may change it freely; the seven entries come back
	/// in Add order, Facebook first.
	/// </summary>
	public static List<NetworkType> NetWorks ()
	{
		List<NetworkType> listNetworks = new List<NetworkType> ();
		listNetworks.Add (NetworkType.Facebook);
		listNetworks.Add (NetworkType.AppLovin);
		listNetworks.Add (NetworkType.UnityAd);
		listNetworks.Add (NetworkType.Ironsorce);
		listNetworks.Add (NetworkType.ChartBoost);
		listNetworks.Add (NetworkType.StartaApp);
		listNetworks.Add (NetworkType.Orgy);
		return listNetworks;
	}
}
