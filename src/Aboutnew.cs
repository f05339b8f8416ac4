/*
 * A script with one static scene name, empty at start.
 */
using UnityEngine;

public class Aboutnew : MonoBehaviour {

	public static string scene = string.Empty;
}
