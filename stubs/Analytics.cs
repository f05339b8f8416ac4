// Stand-in for the analytics services (GameAnalyticsSDK, AppsFlyer), which can't be had here: each call prints its event.
using System;

namespace GameAnalyticsSDK
{
	public static class GameAnalytics
	{
		public static void NewBusinessEvent(string currency, int amount, string itemType, string itemId, string cartType)
		{
			Console.WriteLine("GameAnalytics: business " + currency + " " + amount + " " + itemType + " " + itemId + " " + cartType);
		}
	}
}

public static class AppsFlyer
{
	public static void trackAppLaunch() { }

	public static void trackEvent(string eventName, string eventValue)
	{
		Console.WriteLine("AppsFlyer: " + eventName);
	}
}
