/*
 * A script with a static level name, empty at start, and a game type of 0.
 */
using UnityEngine;

public class Leaderboard : MonoBehaviour {

	public static string level = string.Empty;
	public static int gameType = 0;
}
