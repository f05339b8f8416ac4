using UnityEngine;

public class Music : MonoBehaviour
{
	public AudioClip fon;

	private void Start()
	{
		if (Menu.ismusic)
		{
			base.GetComponent<AudioSource>().volume = 0.5f;
			AudioSource.PlayClipAtPoint(this.fon, base.transform.position);
		}
	}

	private void Update()
	{
		if (Menu.ismusic)
		{
			base.GetComponent<AudioSource>().volume = 0.5f;
			if (GameObject.Find("One shot audio") == null)
			{
				AudioSource.PlayClipAtPoint(this.fon, base.transform.position);
			}
		}
		else
		{
			base.GetComponent<AudioSource>().volume = 0f;
			base.GetComponent<AudioSource>().Stop();
			// The music plays on the one-shot object, so that is what turning it off stops.
			GameObject shot = GameObject.Find("One shot audio");
			if (shot != null)
			{
				Destroy(shot);
			}
		}
	}
}
