/*
 * Adds one to MainScript.score for every collision this object receives, whatever hits it.
 */
using UnityEngine;

public class finish : MonoBehaviour {
	

	void OnCollisionEnter2D(Collision2D coll)
	{
		MainScript.score++;
	}
}
