/// <summary>
/// Identifies an ad network; NetworkFactory.Network turns one into an IAds.
/// </summary>
public enum NetworkType
{
	Facebook,
	AppLovin,
	UnityAd,
	Ironsorce,
	ChartBoost,
	StartaApp,
	Orgy
}
