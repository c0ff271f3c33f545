// Stand-in for the Unity engine: the components, device and platform calls that the game's scripts use.
// Nothing is drawn, sounds, moves by physics or vibrates: each records what it was asked to do.
using System.Collections.Generic;
using SkiaSharp;

namespace UnityEngine {

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public bool mute;
		public List<KeyValuePair<AudioClip, float>> played = new List<KeyValuePair<AudioClip, float>> ();
		public void PlayOneShot (AudioClip clip, float volumeScale) { played.Add (new KeyValuePair<AudioClip, float> (clip, volumeScale)); }
	}

	public class Animator : Behaviour {
		public List<string> triggers = new List<string> ();
		public void SetTrigger (string name) { triggers.Add (name); }
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	// Art is a blank placeholder of a given size
	public class Sprite : Object {
		public Bounds bounds;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public void AddForce (Vector2 force) { velocity = new Vector2 (velocity.x + force.x, velocity.y + force.y); }
	}

	public class Collider2D : Behaviour {
	}

	public class Collision2D {
		public GameObject gameObject;
	}

	public class Camera : Behaviour {
		public float orthographicSize;
		public static Camera main { get { return Engine.objects.Find (o => o.tag == "MainCamera").GetComponent<Camera> (); } }
	}

	public static class Screen {
		public static int width = 1920;
		public static int height = 1080;
	}

	public static class Handheld {
		public static int vibrations;
		public static void Vibrate () { vibrations++; }
	}

	public static class Application {
		public static string persistentDataPath = System.IO.Path.GetTempPath ();
		public static bool isEditor;
	}

	public enum TextureFormat { RGB24 }

	public class Texture2D : Object {
		SKBitmap pixels;

		public Texture2D (int width, int height, TextureFormat format, bool mipmap) {
			pixels = new SKBitmap (width, height, SKColorType.Rgb888x, SKAlphaType.Opaque);
		}

		// There is no renderer, so the screen read is blank
		public void ReadPixels (Rect source, int destX, int destY) { pixels.Erase (SKColors.Black); }
		public void Apply () { }
		public byte[] EncodeToPNG () { return pixels.Encode (SKEncodedImageFormat.Png, 100).ToArray (); }
	}
}
