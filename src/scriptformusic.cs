/*
 * Each frame, sets this object's AudioSource volume from the menu music toggle, and plays the clip
 * while the game has started and isn't paused.
 */
using UnityEngine;

public class scriptformusic : MonoBehaviour
{
	AudioSource au;
	bool ispause;
	bool ischeck;
	// Use this for initialization
	void Start ()
	{
		au = GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Menu.ismusic) {
			au.volume=1;
		} else {
			au.volume=0;
		}
		if (MainScript.isstart&&!ispause) {
						if (ischeck==false) {
				GetComponent<AudioSource>().Play ();
				// This flag stops Play from being called every frame and is cleared on Pause.
				ischeck=true;
				}
				} else 
				{
			GetComponent<AudioSource>().Pause ();
			ischeck=false;
				}
				// The pause flag is copied after the play check, so pausing acts one frame later.
				if (MainScript.ispause) {
						ispause = true;
				} else {
						ispause = false;
				}
		}
		}
