// Stand-in for Unity's audio, sprites, textures, animation and UI (UnityEngine, UnityEngine.UI):
// they keep the state the scripts set; nothing is drawn or heard.
namespace UnityEngine
{
	public class AudioClip : Object { }

	public class Sprite : Object { }

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public readonly byte[] bytes;
		public Texture2D(byte[] bytes) { this.bytes = bytes; }
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			// Only the object is made here; Unity also gives it an AudioSource playing the clip
			// and destroys it when the clip ends.
			new GameObject("One shot audio").transform.position = position;
		}
	}

	public class Animator : Behaviour { }

	public class SpriteRenderer : Component
	{
		public Color color = new Color(1, 1, 1, 1);
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = new Color(1, 1, 1, 1);
		public RectTransform rectTransform => (RectTransform)transform;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Text : Graphic
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class RawImage : Graphic
	{
		public Texture texture;
	}

	public class Button : Behaviour { }

	public class GridLayoutGroup : Behaviour { }
}
