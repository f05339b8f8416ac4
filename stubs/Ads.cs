// Stand-in for the ad networks (UnityEngine.Advertisements, ChartboostSDK, AdColony, AppLovin), which can't be had here:
// caching, configuring or initializing makes an ad ready; showing one prints it and reports it watched to the end.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;

		/// <summary>
		/// Ads are ready right after Initialize, for any placement; the real SDK needs time to load
		/// one.
		/// </summary>
		public static void Initialize(string gameId, bool testMode)
		{
			initialized = true;
		}

		public static bool IsReady() => initialized;

		public static void Show(string placementId, ShowOptions options)
		{
			Console.WriteLine("Ad: Unity Ads video");
			// Reports Finished at once, inside Show; the real Unity Ads plays the video first and
			// can report Skipped or Failed.
			options?.resultCallback?.Invoke(ShowResult.Finished);
		}
	}
}

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation();
	}

	public static class Chartboost
	{
		static bool rewardedVideo, interstitial;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;

		public static void cacheRewardedVideo(CBLocation location) { rewardedVideo = true; }
		public static void cacheInterstitial(CBLocation location) { interstitial = true; }
		public static bool hasRewardedVideo(CBLocation location) => rewardedVideo;
		public static bool hasInterstitial(CBLocation location) => interstitial;

		public static void showRewardedVideo(CBLocation location)
		{
			Console.WriteLine("Ad: Chartboost rewarded video");
			didCompleteRewardedVideo?.Invoke(location, 0);
		}

		public static void showInterstitial(CBLocation location)
		{
			Console.WriteLine("Ad: Chartboost interstitial");
		}
	}
}

public static class AdColony
{
	static bool configured;
	public static Action<bool> OnVideoFinished;

	public static void Configure(string appVersion, string appId, string[] zoneIds) { configured = true; }

	public static bool IsVideoAvailable(string zoneId) => configured;

	public static void ShowVideoAd(string zoneId)
	{
		Console.WriteLine("Ad: AdColony video");
		OnVideoFinished?.Invoke(true);
	}
}

public static class AppLovin
{
	public static void ShowAd() { Console.WriteLine("Ad: AppLovin banner"); }
	public static void HideAd() { Console.WriteLine("Ad: AppLovin banner hidden"); }
	public static void ShowInterstitial() { Console.WriteLine("Ad: AppLovin interstitial"); }
	public static void SetAdPosition(float x, float y) { Console.WriteLine("Ad: AppLovin position " + x + " " + y); }
	public static void SetAdWidth(int width) { Console.WriteLine("Ad: AppLovin width " + width); }
}
