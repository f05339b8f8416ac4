/*
 * Plays the attached audio at start and each frame sets its volume from Menu.ismusic, with
 * ischeck, which forVideo sets during ads, forcing it to 0.
 */
using UnityEngine;

public class musinmenu : MonoBehaviour {

	AudioSource au;

	public static bool ischeck = false;
	bool ispause;
	// Use this for initialization
	void Start () {
		au = GetComponent<AudioSource>();
		GetComponent<AudioSource>().Play();
	}
	
	// Update is called once per frame
	void Update () {
		if(Menu.ismusic)
        {
			au.volume = 1f;
		}
		else
        {
			au.volume = 0f;
		}

		// ischeck overrides the setting; once it is cleared the volume returns to 1 only if music
		// is on.
		if(ischeck)
        {
			au.volume = 0f;
		}
		else
        {
			if (Menu.ismusic)
			{
				au.volume = 1f;
			}
		}
	}

	void OnApplicationFocus(bool focusStatus) {
		Debug.Log("OnApplicationFocus!!!!");

		// Regaining focus sets volume 1 even with music off, but the next Update applies the
		// settings again.
		if(!focusStatus)
        {
			Debug.Log("au.volume = 0");
			au.volume = 0f;
		}
		else
        {
			Debug.Log("au.volume = 1");
			au.volume = 1f;
		}
		
	}
}
