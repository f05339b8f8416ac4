/*
 * When an s1-tagged object hits it, this sets Level11.isfinish and adds one point to
 * MainScript.score.
 */
using UnityEngine;

public class finish22 : MonoBehaviour {
	

	void OnCollisionEnter2D(Collision2D coll)
	{
		if(coll.gameObject.tag=="s1")
		{
			Level11.isfinish = true;
			MainScript.score++;
		}
	}
}
