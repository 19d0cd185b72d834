// Stand-in for the Unity engine: Application (scenes, platform, data folders) and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application {
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

		// Folders under GAME_DATA_DIR (default ~/.local/share/music-game), read at each use.
		public static string persistentDataPath { get { return DataDir("persistent"); } }
		public static string temporaryCachePath { get { return DataDir("cache"); } }
		static string DataDir(string sub) {
			string root = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
			if(string.IsNullOrEmpty(root)) root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "music-game");
			return Directory.CreateDirectory(Path.Combine(root, sub)).FullName;
		}

		// The level is loaded at the end of the frame (or at the start of the next one when called between frames).
		public static void LoadLevel(int index) { LoadLevelAsync(index); }
		public static AsyncOperation LoadLevelAsync(int index) {
			Engine.pendingLevel = index;
			return Engine.pendingOp = new AsyncOperation();
		}

		public static void Quit() {
			Debug.Log("Application.Quit");
			Engine.quit = true;
		}
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
	}

	// Kept in persistentDataPath/playerprefs.json; each change is written at once.
	public static class PlayerPrefs {
		static string File { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }
		static Dictionary<string, JsonElement> Read() {
			return System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, JsonElement>();
		}
		static void Set(string key, object value) {
			Dictionary<string, JsonElement> prefs = Read();
			prefs[key] = JsonSerializer.SerializeToElement(value);
			System.IO.File.WriteAllText(File, JsonSerializer.Serialize(prefs));
		}

		public static string GetString(string key, string defaultValue = "") {
			return Read().TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : defaultValue;
		}
		public static int GetInt(string key, int defaultValue = 0) {
			return Read().TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number && v.TryGetInt32(out int i) ? i : defaultValue;
		}
		public static float GetFloat(string key, float defaultValue = 0f) {
			return Read().TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetSingle() : defaultValue;
		}
		public static void SetString(string key, string value) { Set(key, value); }
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void DeleteAll() { System.IO.File.WriteAllText(File, "{}"); }
		public static void Save() { }
	}
}
