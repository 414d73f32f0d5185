// Stand-in for an ad network (called by the game's SdkCtrl): always ready; a shown rewarded ad closes as watched.
using System;

namespace Ads
{
	public static class AdService
	{
		// tests only
		public static bool Available = true, Skip = false;

		public static bool IsReady(string placement) => Available;

		public static void ShowRewarded(string placement, Action<bool> onClosed)
		{
			Console.WriteLine("Ad: rewarded " + placement + (Skip ? " skipped" : " watched"));
			onClosed?.Invoke(!Skip);
		}

		public static void ShowInterstitial(string placement) => Console.WriteLine("Ad: interstitial " + placement);
	}
}
