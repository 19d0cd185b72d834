// Stand-in for the Unity engine: WWW and WWWForm over real HTTP (System.Net.Http) and file:// URLs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine {
	public class WWW {
		static readonly HttpClient client = new HttpClient();
		byte[] data = new byte[0];
		volatile bool done, cut;
		string err;
		Texture2D tex;
		AssetBundle bundle;
		readonly string url;

		public WWW(string url) : this(url, (HttpContent)null) { }
		public WWW(string url, WWWForm form) : this(url, form.Content()) { }
		public WWW(string url, byte[] postData) : this(url, Raw(postData)) { }
		static HttpContent Raw(byte[] postData) {
			ByteArrayContent c = new ByteArrayContent(postData);
			c.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
			return c;
		}
		WWW(string url, HttpContent post) {
			this.url = url;
			Task.Run(() => Fetch(url, post));
		}

		async Task Fetch(string url, HttpContent post) {
			try {
				if(url.StartsWith("file://")) {
					data = File.ReadAllBytes(url.Substring(7));
				} else {
					HttpResponseMessage r = post == null ? await client.GetAsync(url) : await client.PostAsync(url, post);
					data = await r.Content.ReadAsByteArrayAsync();
					if(!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
			} catch(Exception e) {
				err = e.Message;
				cut = true;
			}
			done = true;
		}

		/// <summary>
		/// Progress in this stub stays at 0 until the request ends and then jumps to 1, unlike
		/// Unity, which reports the fraction downloaded while the request runs.
		/// </summary>
		public bool isDone { get { return done; } }
		// As in Unity, a request cut off on the network (or a file not read) never reaches progress 1.
		public float progress { get { return done && !cut ? 1f : 0f; } }
		public string error { get { return done ? err : null; } }
		public byte[] bytes { get { return done ? data : new byte[0]; } }
		public int bytesDownloaded { get { return bytes.Length; } }
		public string text { get { return new StreamReader(new MemoryStream(bytes), System.Text.Encoding.UTF8).ReadToEnd(); } }
		public Texture2D texture {
			get {
				// This stub makes one Texture2D and returns that same one on later reads, unlike
				// Unity, where each read of texture allocates a new Texture2D.
				if(tex == null) { tex = new Texture2D(2, 2); tex.LoadImage(bytes); }
				return tex;
			}
		}
		public AssetBundle assetBundle { get { return done && err == null ? bundle ?? (bundle = new AssetBundle(data)) : null; } }

		// The bundle is kept in temporaryCachePath/bundles by URL and version and read from there later.
		public static WWW LoadFromCacheOrDownload(string url, int version) {
			string file = Path.Combine(Application.temporaryCachePath, "bundles", ((uint)url.GetHashCode()).ToString("x8") + "_" + version);
			if(File.Exists(file)) return new WWW("file://" + file);
			WWW www = new WWW(url);
			www.Stored(file);
			return www;
		}
		async void Stored(string file) {
			while(!done) await Task.Delay(10);
			if(err != null) return;
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllBytes(file, data);
		}
	}

	// Fields as a url-encoded form; with binary data, a multipart form.
	public class WWWForm {
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		readonly List<(string name, byte[] data, string file, string mime)> files = new List<(string, byte[], string, string)>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null) {
			files.Add((fieldName, contents, fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream"));
		}

		internal HttpContent Content() {
			if(files.Count == 0) return new FormUrlEncodedContent(fields);
			MultipartFormDataContent m = new MultipartFormDataContent();
			foreach(KeyValuePair<string, string> f in fields) m.Add(new StringContent(f.Value), f.Key);
			foreach(var f in files) {
				ByteArrayContent c = new ByteArrayContent(f.data);
				c.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue(f.mime);
				m.Add(c, f.name, f.file);
			}
			return m;
		}
	}
}
