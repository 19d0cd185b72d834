// Stand-in for Unity's Camera, AudioSource, AudioClip, AudioListener, BoxCollider, Font and Material (only what src calls).
namespace UnityEngine {
	public class Camera : Behaviour {
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public float orthographicSize = 1f;

		public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }

		// An orthographic camera centred on its position, orthographicSize world units to half the screen height.
		public Vector3 WorldToScreenPoint(Vector3 p) {
			float s = Screen.height / (2f * orthographicSize);
			Vector3 c = transform.position;
			return new Vector3(Screen.width / 2f + (p.x - c.x) * s, Screen.height / 2f + (p.y - c.y) * s, p.z - c.z);
		}
	}

	public class AudioClip : Object {
		// Seconds of game time the clip plays for.
		public float length { get; internal set; }
	}

	// A clip plays for its length in game time (Time.time); a looping clip plays until stopped.
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		float startTime = -1f;

		public void Play() { PlayDelayed(0f); }
		public void PlayDelayed(float delay) { startTime = clip != null ? Time.time + delay : -1f; }
		public void Stop() { startTime = -1f; }

		public bool isPlaying {
			get {
				if(startTime < 0f || clip == null) return false;
				return loop || Time.time - startTime < clip.length;
			}
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
			Debug.Log("AudioSource.PlayClipAtPoint " + (clip != null ? clip.name : "null"));
		}
	}

	public class AudioListener : Behaviour {
	}

	public class BoxCollider : Component {
		public bool enabled = true;
		public Vector3 center;
		public Vector3 size = new Vector3(1f, 1f, 1f);
	}

	public class Font : Object {
	}

	public class Material : Object {
		public Texture mainTexture;
	}
}
