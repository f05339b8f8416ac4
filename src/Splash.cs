/*
 * Keeps the game's shared texts and coin balance in static fields and sets up the first start.
 * Start gives both sound entries a default of "on" when they are absent and saves them. It then
 * keeps its own object alive across scene loads, asks for the Menu scene, and last reads the coin
 * balance from an entry whose key and value are both encrypted with Shifr.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

// The first scene: the game's texts, the coins and the sound settings.
public class Splash : MonoBehaviour {

	/// <summary>
	/// addcoins adds rewards to this and writes it back encrypted; Start replaces it with the saved
	/// balance.
	/// </summary>
	public static int coins = 0;
	public static string Language = "English";

	public static string textLevel = "Level";
	public static string textTutorialBonus = "Every point you score here is a coin for your balance.";
	public static string textLetsgo = "Let's go!";
	public static string textYes = "Yes";
	public static string textNo = "No";
	public static string textTitle = "Pause";
	public static string textQuestionRestart = "Restart the level?";
	public static string textQuestionMenu = "Exit to the level list?";
	public static string textBest = "Best";
	public static string textNewBest = "New best!";
	public static string textScore = "Score";
	public static string open = "Open";
	public static string unlock = "Unlock this level for";
	public static string buyall = "Buy all";
	public static string free = "Free";
	public static string rate = "Rate us";
	public static string share = "Share";
	public static string later = "Later";

	// Each level's tutorial: how it scores.
	public static string[] textTutorialLevel = new string[30] {
		"Get the ball to the finish: each time it gets there scores a point.",
		"Tap the square: each tap scores a point, and the squares fade as you go.",
		"Tap the numbers from the smallest to the largest: each right tap scores a point.",
		"Find the pairs of the same colour: each pair scores a point.",
		"Tap the blue cubes on the falling platforms: each scores a point, red ones nothing.",
		"Tap the button with the number shown: each right tap scores a point.",
		"Tap the bouncing cube: each tap scores a point.",
		"Trace the path tile by tile to the finish: each finished path scores a point.",
		"Drag the cubes to keep them up: the level ends when all five have fallen.",
		"Tap the numbers from 1 to 20 in order: each right tap scores a point.",
		"Swipe up to throw the plank to the finish: each time it gets there scores a point.",
		"Flick the cubes off the screen from 1 to 6: each cube gone scores a point.",
		"Tap numbers that add up to the target: an exact sum scores the target.",
		"Move the block with the left and right buttons under the falling tiles.",
		"Find the pairs in order from 1 to 4: each pair found scores a point.",
		"Tap the circle as many times as the number says: that number is scored.",
		"Hold the cubes down in order from 1 to 5: each full order scores a point.",
		"Tap to drop the cubes on the stack: the nearer the centre, the more points.",
		"Tap the cells around the loop back to the first one: each loop scores a point.",
		"Tap all the red cubes first, then the rest: each cube scores a point.",
		"Tap the flying cubes: each scores a point.",
		"Tap the smallest number: each right tap scores a point.",
		"Release when the circle in the middle has the colour shown: each match scores a point.",
		"Swipe to move the cube out of the way of the lines: each line passed scores a point.",
		"Flick each shape to the side that shows it: each right flick scores a point.",
		"Tap every button with the number shown: each scores a point.",
		"Tap to drop the shapes and stack them to the finish: each finish scores a point.",
		"Swipe the falling piece onto one of its colour: each match scores a point.",
		"Flick the cubes across the middle: each crossing with the group scores a point.",
		"Release when the moving bar is near the centre: the nearer, the more points, up to 10."
	};

	void Start () {
		// Without these entries Menu turns the sound off, and Menu.funmusic saves no toggle.
		if (!PlayerPrefs.HasKey("isvoise"))
		{
			PlayerPrefs.SetString("isvoise", "on");
		}
		if (!PlayerPrefs.HasKey("ismusic"))
		{
			PlayerPrefs.SetString("ismusic", "on");
		}
		// Saved at once, so the defaults are stored before the coin read below can throw.
		PlayerPrefs.Save();
		// Keeps this object, with the other scripts made on it, through the load of Menu and of
		// later scenes; Load removes only objects that are not kept.
		DontDestroyOnLoad(gameObject);
		// This only requests the load, which happens at the end of the frame, so the rest of Start
		// still runs first.
		SceneManager.LoadScene("Menu");

		// Read last, so that a corrupt entry, printed as an exception, still lets the menu open.
		string coin = Shifr.Encrypt("coins");
		if (PlayerPrefs.HasKey(coin))
		{
			// A value that is not Base64, cannot be decrypted or is not an integer throws here,
			// and coins keeps its old value.
			coins = System.Convert.ToInt32(Shifr.Decrypt(PlayerPrefs.GetString(coin)));
		}
		else
		{
			// No entry means a balance of 0, even if coins held a value before.
			coins = 0;
		}
	}
}
