/*
 * MainAnalytics logs a launch plus the named event to AppsFlyer; BuyProduct reports a USD purchase
 * to GameAnalytics, truncated to cents.
 */
using GameAnalyticsSDK;
using UnityEngine;

public class MyAnalytics : MonoBehaviour
{
	public static void MainAnalytics(string Eventname, string scene)
	{
		AppsFlyer.trackAppLaunch();
		AppsFlyer.trackEvent(Eventname, Eventname);
	}

	public static void BuyProduct(float amount, string itemtype, string itemid, string cartType)
	{
		GameAnalytics.NewBusinessEvent("USD", (int)(amount * 100), itemtype, itemid, cartType);
	}
}
