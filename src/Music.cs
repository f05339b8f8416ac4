using UnityEngine;

public class Music : MonoBehaviour
{
	public AudioClip fon;

	private void Start()
	{
		if (Menu.ismusic)
		{
			GetComponent<AudioSource>().volume = 0.5f;
			AudioSource.PlayClipAtPoint(fon, transform.position);
		}
	}

	private void Update()
	{
		if (Menu.ismusic)
		{
			GetComponent<AudioSource>().volume = 0.5f;
			// PlayClipAtPoint creates a temporary "One shot audio" object that removes itself when
			// the clip ends. Finding none means the track finished, so it is started again.
			if (GameObject.Find("One shot audio") == null)
			{
				AudioSource.PlayClipAtPoint(fon, transform.position);
			}
		}
		else
		{
			GetComponent<AudioSource>().volume = 0f;
			GetComponent<AudioSource>().Stop();
			// The music plays on the one-shot object, so that is what turning it off stops.
			GameObject shot = GameObject.Find("One shot audio");
			if (shot != null)
			{
				Destroy(shot);
			}
		}
	}
}
