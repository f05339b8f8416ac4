/*
 * A script with a static score and level, both 0 until set.
 */
using UnityEngine;

public class Share : MonoBehaviour {

	public static int score = 0;
	public static int level = 0;
}
