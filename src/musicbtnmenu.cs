using UnityEngine;

public class musicbtnmenu : MonoBehaviour {

	public static bool isplay = false;

	AudioSource au;
	// Use this for initialization
	void Start () {
		if(Menu.isvoice)
		{
			au = GetComponent<AudioSource>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		// isplay is a one-shot request from any script. It is cleared even when sound is off, so
		// it never plays late.
		if(isplay)
		{
			
			isplay = false;
			if(Menu.isvoice)
			{
				// Fetched here because voice may have been off at Start.
				if(au == null)
				{
					au = GetComponent<AudioSource>();
				}
				au.Play();
			}
		}

	}
}
