using UnityEngine;

public class tutorial : MonoBehaviour {
	Animator anim;
	// Use this for initialization
	void Start () {
		// Caches the Animator on this same object once, so one must be attached.
		anim = GetComponent<Animator> ();
	}

	public void StopMove()
	{
	}
}
