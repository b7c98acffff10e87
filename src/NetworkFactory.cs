/*
 * Maps a NetworkType to its singleton IAds wrapper; only the Facebook wrapper receives the
 * GameObject.
 */
using UnityEngine;

public class NetworkFactory
{
	public static IAds Network (NetworkType type, GameObject gameObject)
	{
		if (type == NetworkType.ChartBoost)
			return N_ChartBoost.Instance ();
		else  if (type == NetworkType.UnityAd)
			return N_UnityAds.Instance ();
		else if (type == NetworkType.Facebook)
			return N_FacebookAds.Instance (gameObject);
		else if (type == NetworkType.StartaApp)
			return N_StartApp.Instance ();
		else if (type == NetworkType.AppLovin)
			return N_AppLovin.Instance ();
		else if (type == NetworkType.Ironsorce)
			return N_IronSorce.Instance ();
			
		// Any type without a branch, such as Orgy, falls back to the StartApp wrapper.
		return N_StartApp.Instance ();
	}
}
