/*
 * Sets up three rewarded-video ad providers at start and, when the video button is pressed, shows
 * the first one with a video ready, trying Chartboost, then Unity Ads, then AdColony. Each
 * provider's completion callback leads into VideoEnd, which clears the music mute flag
 * musinmenu.ischeck and sets addcoins.coin to 10. When Result.freecontinue is set, the button
 * skips ads and reloads the current level scene with MainScript.iscontinue on. Both branches act
 * only while Result.countenterinscene is zero.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using ChartboostSDK;

public class forVideo : MonoBehaviour
{
	private string zoneID;
	// Use this for initialization
	void Start ()
	{
		// Assigned before Configure so AdColony completions are routed to OnVideoFinished.
		AdColony.OnVideoFinished = OnVideoFinished;
		zoneID = "ADCOLONY_ZONE_ID";
		AdColony.Configure("version:1.0,store:google", "ADCOLONY_APP_ID", new string[] { "ADCOLONY_ZONE_ID" });

		// Chartboost setup errors are only logged, so Unity Ads initialization below still runs.
		try {
			Chartboost.cacheRewardedVideo(CBLocation.Default);
			Chartboost.cacheInterstitial(CBLocation.Default);
			Chartboost.didCompleteRewardedVideo += DidCompleteRewardedVideo;
		}
		catch (Exception e)
		{
			Debug.Log(e.Message);
		}
		// The second argument false turns Unity Ads test mode off on both branches.
		if (Application.platform == RuntimePlatform.Android)
		{
			Advertisement.Initialize ("UNITY_ADS_ANDROID_GAME_ID", false);
		}
		else
		{
			Advertisement.Initialize("UNITY_ADS_OTHER_GAME_ID", false);
		}
	}

	public void DidCompleteRewardedVideo(CBLocation location, int reward) {
		VideoEnd();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void PressVideo()
	{
		// Logged on every press, even when no ad ends up shown.
		MyAnalytics.MainAnalytics("video_pressed_"+Result.level.ToString(),string.Empty);

		if (!Result.freecontinue) {
			if (Result.countenterinscene == 0) {
				if (Chartboost.hasRewardedVideo (CBLocation.Default)) {
					// Setting ischeck makes musinmenu silence the music while the ad plays;
					// VideoEnd clears it again.
					musinmenu.ischeck = true;
					Chartboost.showRewardedVideo (CBLocation.Default);
					MyAnalytics.MainAnalytics ("Chartboost_video_started" + Result.level.ToString (), string.Empty);
				} else if (Advertisement.IsReady ()) {
					MyAnalytics.MainAnalytics ("Unity_video_started" + Result.level.ToString(), string.Empty);
					ShowOptions o = new ShowOptions ();
					o.resultCallback = AdCallbackhandler;
					musinmenu.ischeck = true;
					// A null placement id asks Unity Ads for its default placement.
					Advertisement.Show (null, o);
				} else if (AdColony.IsVideoAvailable ("ADCOLONY_VIDEO_ZONE_ID")) {
					musinmenu.ischeck = true;
					AdColony.ShowVideoAd ("ADCOLONY_VIDEO_ZONE_ID");
					MyAnalytics.MainAnalytics ("Adcolony_video_started" + Result.level.ToString (), string.Empty);
				}
			}
		} else {
			if (Result.countenterinscene == 0) {
				// The increment blocks further reloads from repeated presses until
				// mainscriptbonus.Start resets the counter to 0.
				Result.countenterinscene++;
				MainScript.iscontinue = true;
				SceneManager.LoadScene ("Level"+Result.level.ToString());
			}
		}
	}

	void OnVideoFinished(bool ad_was_shown)
	{
		if (ad_was_shown)
				{
					VideoEnd();
				}
	}

	void VideoEnd()
	{
		musinmenu.ischeck = false;
		addcoins.coin = 10;
	}


	/// <summary>
	/// Only Finished grants the reward; Failed and Skipped leave ischeck set and give nothing.
	/// </summary>
	void AdCallbackhandler (ShowResult result) {
              switch (result) {
                      case ShowResult.Failed:
                              break;
                      case ShowResult.Skipped:
                              break;
                      case ShowResult.Finished:
						VideoEnd();
                              break;
              }
    }
}
