// Stand-in for the Unity engine: Time, Input, KeyCode, Debug, Screen, Handheld, textures, attributes and enums.
using System;

namespace UnityEngine {
	// Simulated time: each Engine.Frame advances it by deltaTime.
	public static class Time {
		public static float time { get { return Engine.time; } }
		/// <summary>
		/// This is fixed at a thirtieth of a second, unlike Unity, where it is the measured length
		/// of the last frame.
		/// </summary>
		public static float deltaTime { get { return 1f / 30f; } }
		/// <summary>
		/// This equals game time here, while in Unity it is real elapsed time, unaffected by time
		/// scale.
		/// </summary>
		public static float realtimeSinceStartup { get { return Engine.time; } }
	}

	public enum KeyCode { Escape = 27 }

	public static class Input {
		public static bool GetKeyDown(KeyCode key) { return Engine.keys.Contains(key); }
		public static LocationService location { get; } = new LocationService();
	}

	public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }

	public struct LocationInfo {
		public float latitude, longitude;
	}

	// The phone's position comes from GAME_LOCATION ("lat,lon", default Seoul), read when the service starts.
	public class LocationService {
		public bool isEnabledByUser { get { return true; } }
		public LocationServiceStatus status { get; private set; }
		public LocationInfo lastData { get; private set; }

		public void Start() {
			string[] p = (Environment.GetEnvironmentVariable("GAME_LOCATION") ?? "37.5665,126.9780").Split(',');
			System.Globalization.CultureInfo inv = System.Globalization.CultureInfo.InvariantCulture;
			if(p.Length != 2 || !float.TryParse(p[0], System.Globalization.NumberStyles.Float, inv, out float lat) || !float.TryParse(p[1], System.Globalization.NumberStyles.Float, inv, out float lon)) {
				status = LocationServiceStatus.Failed;
				return;
			}
			lastData = new LocationInfo { latitude = lat, longitude = lon };
			// Unity reports Initializing first and reaches Running later. Here Start settles the
			// status at once.
			status = LocationServiceStatus.Running;
		}
		public void Stop() { status = LocationServiceStatus.Stopped; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public class AsyncOperation : YieldInstruction {
		public bool isDone { get; internal set; }
		/// <summary>
		/// This jumps straight from 0 to 1, while Unity reports partial progress during loading.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
	}

	public class Texture : Object {
		public int width { get; internal set; }
		public int height { get; internal set; }
	}

	public enum TextureFormat { RGB24 = 3 }

	// Keeps the encoded image bytes and the size read from their PNG or JPEG header; nothing is drawn.
	public class Texture2D : Texture {
		byte[] data = new byte[0];

		internal Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		internal bool LoadImage(byte[] bytes) {
			int w = 0, h = 0;
			if(bytes.Length >= 24 && bytes[0] == 0x89 && bytes[1] == 'P') {
				w = bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19];
				h = bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23];
			} else if(bytes.Length > 4 && bytes[0] == 0xFF && bytes[1] == 0xD8) {
				// Walks the JPEG segments to the first start-of-frame marker.
				for(int i = 2; i + 9 < bytes.Length && bytes[i] == 0xFF; i += 2 + (bytes[i + 2] << 8 | bytes[i + 3])) {
					byte m = bytes[i + 1];
					if(m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC) {
						h = bytes[i + 5] << 8 | bytes[i + 6];
						w = bytes[i + 7] << 8 | bytes[i + 8];
						break;
					}
				}
			}
			if(w == 0 || h == 0) return false;
			data = bytes;
			width = w;
			height = h;
			return true;
		}

		// The stand-in has no screen to read, so a read leaves the texture blank.
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) { }
		/// <summary>
		/// This gives back the bytes last accepted by LoadImage, even PNG data, or an empty array.
		/// Unity encodes the current pixels as a JPEG.
		/// </summary>
		public byte[] EncodeToJPG() { return data; }
	}

	public class TextAsset : Object {
		public byte[] bytes { get; internal set; }
		public string text { get { return new System.IO.StreamReader(new System.IO.MemoryStream(bytes), System.Text.Encoding.UTF8).ReadToEnd(); } }
	}

	public static class Screen {
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public enum AndroidActivityIndicatorStyle { Large = 0 }

	public static class Handheld {
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { Debug.Log("Handheld.SetActivityIndicatorStyle " + style); }
		public static void StartActivityIndicator() { Debug.Log("Handheld.StartActivityIndicator"); }
		public static void StopActivityIndicator() { Debug.Log("Handheld.StopActivityIndicator"); }
	}

	// The phone's Java side: a call is logged and answers its default; an object asked for is another such stand-in.
	public class AndroidJavaObject {
		readonly string className;
		public AndroidJavaObject(string className) { this.className = className; }
		public void Call(string method, params object[] args) {
			Debug.Log(string.Format("AndroidJava {0}.{1}({2})", className, method, string.Join(", ", args)));
		}
		public T GetStatic<T>(string field) {
			Debug.Log(string.Format("AndroidJava {0}.{1}", className, field));
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + field) : default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass(string className) : base(className) { }
	}

	public sealed class SerializeField : Attribute { }
	public sealed class HideInInspector : Attribute { }
	public sealed class ExecuteInEditMode : Attribute { }
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}
