// Stand-in for the Chartboost ad plug-in: an ad service is not rebuilt here, so it only records
// the calls it is given and shows nothing.
using System.Collections.Generic;

public static class ChartboostAndroid
{
	/// <summary>host: each call made, with its location where it has one.</summary>
	public static readonly List<string> calls = new List<string>();

	public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession) { calls.Add("init"); }
	public static void cacheInterstitial(string location) { calls.Add("cacheInterstitial " + location); }
	public static void showInterstitial(string location) { calls.Add("showInterstitial " + location); }
}
