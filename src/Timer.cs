/*
 * Each frame, restarts the one-hour countdown when newtimer is set, works out the time left from
 * the stored end in UTC ticks, shows it as hh:mm:ss, and opens the present at zero.
 */
using System;
using UnityEngine;

// The one-hour countdown to the next present; its end is kept in PlayerPrefs.
public class Timer : MonoBehaviour {

	public static bool newtimer = false;
	public static string timershow = "00:00:00";
	public static string timershow1 = "00:00:00";

	void Update () {
		if (newtimer)
		{
			newtimer = false;
			PlayerPrefs.SetString("presenttime", DateTime.UtcNow.AddHours(1).Ticks.ToString());
			PlayerPrefs.Save();
		}

		TimeSpan left = TimeSpan.Zero;
		if (PlayerPrefs.HasKey("presenttime"))
		{
			left = new DateTime(Convert.ToInt64(PlayerPrefs.GetString("presenttime")), DateTimeKind.Utc) - DateTime.UtcNow;
		}
		// No stored end counts as expired, so the present opens.
		if (left <= TimeSpan.Zero)
		{
			left = TimeSpan.Zero;
			Menu.isopenpresent = true;
		}
		timershow = left.ToString(@"hh\:mm\:ss");
		timershow1 = timershow;
	}
}
