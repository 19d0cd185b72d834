// Stand-in for the Unity engine: Resources.Load over AppContext.BaseDirectory/Resources, and AssetBundle.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine {
	public static class Resources {
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		// Without a type, what a missing file stands for is told by its folder, as the project files them.
		static readonly Dictionary<string, Type> folderTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase) {
			{ "Prefabs", typeof(GameObject) }, { "Images", typeof(Texture2D) }, { "Atlases", typeof(Material) }
		};

		public static Object Load(string path) {
			int slash = path.IndexOf('/');
			Type t;
			folderTypes.TryGetValue(slash < 0 ? "" : path.Substring(0, slash), out t);
			return Load(path, t);
		}

		// .json/.txt/.bytes files are TextAssets, .png/.jpg Texture2Ds; a missing asset of a given type is a
		// blank placeholder (a prefab is a GameObject outside the scene). An empty path finds nothing.
		public static Object Load(string path, Type type) {
			if(string.IsNullOrEmpty(path)) return null;
			string key = path + "|" + type;
			if(cache.TryGetValue(key, out Object o) && o != null) return o;
			o = FromFile(path, type) ?? Placeholder(Path.GetFileName(path), type);
			if(o != null) cache[key] = o;
			return o;
		}

		static Object FromFile(string path, Type type) {
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			if(!Directory.Exists(dir)) return null;
			foreach(string f in Directory.GetFiles(dir, Path.GetFileName(path) + ".*")) {
				Object o = FromBytes(Path.GetFileName(path), Path.GetExtension(f), File.ReadAllBytes(f));
				if(o != null && (type == null || type.IsInstanceOfType(o))) return o;
			}
			return null;
		}

		internal static Object FromBytes(string name, string ext, byte[] bytes) {
			switch(ext.ToLowerInvariant()) {
			case ".json": case ".txt": case ".bytes": case ".csv":
				return new TextAsset { name = name, bytes = bytes };
			case ".png": case ".jpg": case ".jpeg":
				Texture2D tex = new Texture2D(2, 2) { name = name };
				tex.LoadImage(bytes);
				return tex;
			case ".ogg": case ".mp3": case ".wav":
				return new AudioClip { name = name };
			}
			return null;
		}

		static Object Placeholder(string name, Type type) {
			if(type == null || type.IsAbstract) return null;
			if(type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) {
				Engine.makingAsset = true;
				GameObject go;
				try { go = new GameObject(name); } finally { Engine.makingAsset = false; }
				return type == typeof(GameObject) ? (Object)go : go.GetComponent(type);
			}
			if(type == typeof(Texture2D)) return new Texture2D(2, 2) { name = name };
			Object o = (Object)Activator.CreateInstance(type);
			o.name = name;
			return o;
		}
	}

	// A bundle here is a zip archive of plain files; Load(name) reads the entry of that name (any extension).
	public class AssetBundle : Object {
		readonly byte[] data;
		internal AssetBundle(byte[] data) { this.data = data; }

		public Object Load(string name) {
			try {
				using(ZipArchive zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read)) {
					foreach(ZipArchiveEntry e in zip.Entries) {
						if(Path.GetFileNameWithoutExtension(e.Name) != name) continue;
						MemoryStream ms = new MemoryStream();
						using(Stream s = e.Open()) s.CopyTo(ms);
						return Resources.FromBytes(name, Path.GetExtension(e.Name), ms.ToArray());
					}
				}
			} catch(InvalidDataException) {
				Debug.LogError("AssetBundle: not a bundle archive");
			}
			return null;
		}
		public void Unload(bool unloadAllLoadedObjects) { destroyed = true; }
	}

	public static class Caching {
		public static bool ready { get { return true; } }
	}
}
