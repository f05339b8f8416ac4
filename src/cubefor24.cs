/*
 * While touching an object tagged s1, this cube sets isstop, saves Level24.speed and zeroes it;
 * leaving the s1 object restores the saved speed. The tuch flag lets Enter and Stay save the speed
 * only once per contact, so a second save cannot capture the zero. speed and isstop are static and
 * shared by every instance.
 */
using UnityEngine;

public class cubefor24 : MonoBehaviour {
	bool tuch;
	static float speed = 2;
	public static bool isstop;
	public AudioClip boom;
	// Use this for initialization
	void Start () {
		tuch = false;
		isstop = false;
	}
	void OnCollisionEnter2D(Collision2D coll)
	{
		if(coll.gameObject.tag=="s1")
		{
			if (Menu.isvoice) {
				GetComponent<AudioSource> ().PlayOneShot (boom);
			}
			isstop = true;
			if(!tuch)
			{
			speed = Level24.speed;
			Level24.speed = 0;
			tuch = true;
			}
		}
	}
	void OnCollisionStay2D(Collision2D coll)
	{
		if(coll.gameObject.tag=="s1")
		{
			isstop = true;
			if(!tuch)
			{
			speed = Level24.speed;
			Level24.speed = 0;
			tuch = true;
			}
		}
	}
	void OnCollisionExit2D(Collision2D coll)
	{
		if(coll.gameObject.tag=="s1")
		{
			isstop = false;
			Level24.speed = speed;
			tuch = false;
		}
	}
}
