// Stand-in for the Appodeal ads plug-in (AppodealAds.Unity.Api / AppodealAds.Unity.Common).
// There is no ad service here: nothing loads, nothing is shown, no reward is granted.
namespace AppodealAds.Unity.Common
{
	public interface IInterstitialAdListener
	{
		void onInterstitialLoaded(bool isPrecache);
		void onInterstitialFailedToLoad();
		void onInterstitialShown();
		void onInterstitialClosed();
		void onInterstitialClicked();
		void onInterstitialExpired();
	}

	public interface IRewardedVideoAdListener
	{
		void onRewardedVideoLoaded(bool precache);
		void onRewardedVideoFailedToLoad();
		void onRewardedVideoShown();
		void onRewardedVideoFinished(double amount, string name);
		void onRewardedVideoClosed(bool finished);
		void onRewardedVideoExpired();
	}
}

namespace AppodealAds.Unity.Api
{
	using AppodealAds.Unity.Common;

	public static class Appodeal
	{
		public const int INTERSTITIAL = 3;
		public const int REWARDED_VIDEO = 128;

		static IInterstitialAdListener interstitialListener;
		static IRewardedVideoAdListener rewardedVideoListener;

		public static void initialize(string appKey, int adTypes) { }
		public static void disableNetwork(string network) { }
		public static void disableLocationPermissionCheck() { }
		public static void setInterstitialCallbacks(IInterstitialAdListener listener) { interstitialListener = listener; }
		public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) { rewardedVideoListener = listener; }
		/// <summary>
		/// Always false in this stub, and show never displays anything, whereas the real plug-in
		/// reports whether an ad of those types is ready.
		/// </summary>
		public static bool isLoaded(int adTypes) { return false; }
		public static bool show(int adTypes) { return false; }
	}
}
