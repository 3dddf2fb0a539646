// Stand-in for the AdMob and Appnext ad plug-ins: an ad service, not rebuilt. It prints what it
// would load and show; no ad is fetched.
using System;

namespace AndroidAdMob
{
	public static class Client
	{
		public static void Init(string bannerId, string interstitialId) { Console.Out.WriteLine("AdMob init " + interstitialId); }
		public static void LoadInterstitialAd() { Console.Out.WriteLine("AdMob load interstitial"); }
		public static void ShowInterstitialAd() { Console.Out.WriteLine("AdMob show interstitial"); }
	}
}

namespace appnext
{
	public class Interstitial { }
}
