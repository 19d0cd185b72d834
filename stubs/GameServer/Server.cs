// Stand-in for the game's server and its CDN: one HttpListener at 127.0.0.1 serves the API (SAM packets),
// the patch and music files, the photos and the billing callbacks, under the path prefixes that
// src/Resources/settings.json names. It prints one line per request served.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using BraviVik;
using BraviVik.SAM;
using R = Raldavik;

namespace GameServer {
	public partial class Server {
		// What servercheck.txt says: 0 normal, 1 notice then play, 2 closed (message shown).
		public int CheckStatus;
		public string CheckMessage = "";
		// A request whose path ends with Fail is not served (a test's failed download or upload): it is
		// answered FailStatus with an empty body, or with 0 its connection is cut.
		public string Fail;
		public int FailStatus;
		public readonly string AesKey = Key(16), XorKey = Key(16), JsonKey = Key(16);
		readonly HttpListener http = new HttpListener();
		readonly SAMCodec sam;
		readonly Dictionary<string, string> tables = new Dictionary<string, string>();
		readonly Dictionary<string, byte[]> photos = new Dictionary<string, byte[]>();
		string version = "";
		static readonly byte[] Blank = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAIACAAAAABmvVnZAAAAEklEQVR42mP4zzAKR+EoHKEQAD/E/hBB7sKOAAAAAElFTkSuQmCC");

		static string Key(int n) => new string(Enumerable.Range(0, n).Select(_ => "ABCDEFGHJKLMNPQRSTUVWXYZabcdefghijkmnpqrstuvwxyz23456789"[RandomNumberGenerator.GetInt32(56)]).ToArray());

		Server() {
			sam = new SAMCodec(AesKey, XorKey);
			Seed();
			// Each level's Max is the number of notes of its chart.
			foreach (var s in Songs) {
				int notes(int d) => Level(s, d) > 0 ? Chart(s, d).Count(c => c == '\n') : 0;
				s.Normal_Max = notes(1); s.Hard_Max = notes(2); s.Expert_Max = notes(3);
			}
			Table("music", Songs);
			Table("card", Sp.cards);
			Table("skill", Sp.skills);
			Table("star", Sp.stars);
			Routes();
		}

		// A CDN table: Base64 of AES-128-CBC of the JSON, under a name that changes with its content.
		void Table(string name, object data) {
			string json = J(data);
			using var aes = Aes.Create();
			aes.Key = Encoding.ASCII.GetBytes("RdvkCdnTableKey1");
			aes.IV = Encoding.ASCII.GetBytes("RdvkCdnTableIv01");
			byte[] b = Encoding.UTF8.GetBytes(json);
			name = string.Format("{0}_{1:x8}.txt", name, (uint)json.GetHashCode());
			tables[name] = Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(b, 0, b.Length));
			version += name + "|";
		}

		public static Server Start(int port) {
			var s = new Server();
			s.http.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
			s.http.Start();
			new Thread(s.Loop) { IsBackground = true }.Start();
			return s;
		}

		public void Stop() => http.Close();

		void Loop() {
			while (http.IsListening) {
				HttpListenerContext c;
				try { c = http.GetContext(); } catch { return; }
				ThreadPool.QueueUserWorkItem(_ => Serve(c));
			}
		}

		void Serve(HttpListenerContext c) {
			var q = c.Request;
			var body = new MemoryStream();
			q.InputStream.CopyTo(body);
			if (Fail != null && q.Url.AbsolutePath.EndsWith(Fail)) {
				Console.WriteLine("{0} {1} {2} failed", q.HttpMethod, q.Url.PathAndQuery, FailStatus);
				if (FailStatus == 0) {
					c.Response.ContentLength64 = 1024;
					c.Response.OutputStream.Write(new byte[1], 0, 1);
					c.Response.OutputStream.Flush();
					c.Response.Abort();
				} else {
					c.Response.StatusCode = FailStatus;
					c.Response.Close();
				}
				return;
			}
			int status = 200;
			string note = "";
			byte[] o;
			try {
				lock (this) o = Route(q, body.ToArray(), ref status, ref note);
			} catch (Exception e) {
				status = 500; note = e.Message; o = new byte[0];
			}
			if (o == null) { status = 404; o = new byte[0]; }
			Console.WriteLine("{0} {1} {2} {3}", q.HttpMethod, q.Url.PathAndQuery, status, note);
			try {
				c.Response.StatusCode = status;
				c.Response.OutputStream.Write(o, 0, o.Length);
				c.Response.Close();
			} catch { }
		}

		byte[] Route(HttpListenerRequest q, byte[] body, ref int status, ref string note) {
			var p = q.Url.AbsolutePath.Trim('/').Split('/');
			string last = p[p.Length - 1], dir = p.Length > 1 ? p[p.Length - 2] : "";
			if (p[0] == "api") {
				string json = sam.Decode(body, out PacketHeader h);
				if (json == null) { status = 400; note = "bad packet"; return new byte[0]; }
				object reply = Call(json, ref note);
				return sam.Encode(reply, (ZipType)h.is_compress(), (EncType)h.is_encrypt(), h.seq_id);
			}
			if (last == "servercheck.txt") return Utf(J(new ServerCheck { status = CheckStatus, message = CheckMessage }));
			if (last == "request_time.txt") return Utf(W.request_time);
			if (dir == "0000") return last == "version.txt" ? Utf(version) : tables.TryGetValue(last, out var t) ? Utf(t) : null;
			var song = p[0] == "music" && p.Length == 3 ? Songs.FirstOrDefault(s => s.Index.ToString() == dir) : null;
			if (song != null) {
				for (int d = 1; d <= 3; d++)
					if (last == string.Format("{0}_{1}.jyj", song.JYJ, d) && Level(song, d) > 0) return Utf(Chart(song, d));
				return last == song.Funi + ".funi" ? Wav(song.PlayTime) : Blank;
			}
			if (p[0] == "photo" && last == "upload") return Utf(Upload(q, body, ref note));
			if (p[0] == "photo" && last == "delete") {
				var a = System.Web.HttpUtility.ParseQueryString(q.Url.Query);
				note = a["cmd"] + " " + a["photo"];
				bool own = Accounts.TryGetValue(a["sns_id"] ?? "", out var u) && (a["photo"] ?? "").StartsWith(u.uid + "_") && photos.Remove(Photo(a["cmd"]) + a["photo"]);
				return Utf(J(new StoC_PhotoUpload { error_code = own ? 0 : 1001, fileName = a["photo"] }));
			}
			if (p[0] == "photo" && p.Length == 3) return photos.TryGetValue(p[1][0] + last, out var b) ? b : null;
			if (p[0] == "admin" || p[0] == "daily_item") return Blank;
			// The billing stand-in: no payment is ever made, every order stays unpaid.
			if (p[0].StartsWith("order")) { note = "unpaid"; return Utf("{\"status\":0,\"message\":\"unpaid\"}"); }
			return null;
		}

		static byte[] Utf(string s) => Encoding.UTF8.GetBytes(s);
		static string Photo(string cmd) => cmd != null && cmd.StartsWith("club") ? "c" : "p";

		// PhotoManager's form: cmd (profile_upload or club_upload), sns_id, photo_no and the photo file.
		string Upload(HttpListenerRequest q, byte[] body, ref string note) {
			var f = new Dictionary<string, byte[]>();
			string ct = q.ContentType ?? "";
			int i = ct.IndexOf("boundary=");
			if (i >= 0) {
				var sep = Encoding.ASCII.GetBytes("--" + ct.Substring(i + 9).Trim('"'));
				var s = new ReadOnlySpan<byte>(body);
				for (int at = s.IndexOf(sep); at >= 0;) {
					var part = s.Slice(at + sep.Length);
					int end = part.IndexOf(sep), head = part.IndexOf("\r\n\r\n"u8);
					if (end < 0 || head < 0) break;
					var nm = System.Text.RegularExpressions.Regex.Match(Encoding.UTF8.GetString(part.Slice(0, head)), "name=\"?([^\";\r\n]+)");
					f[nm.Groups[1].Value] = part.Slice(head + 4, end - head - 6).ToArray();
					at += sep.Length + end;
				}
			}
			string V(string k) => f.TryGetValue(k, out var v) ? Encoding.UTF8.GetString(v) : "";
			note = V("cmd") + " " + V("sns_id");
			if (!Accounts.ContainsKey(V("sns_id")) || !f.ContainsKey("photo") || f["photo"].Length == 0)
				return J(new StoC_PhotoUpload { error_code = 1001 });
			string name = string.Format("{0}_{1}_{2}.jpg", Accounts[V("sns_id")].uid, V("photo_no"), nextId++);
			photos[Photo(V("cmd")) + name] = f["photo"];
			return J(new StoC_PhotoUpload { error_code = 0, fileName = name });
		}

		static int Level(R.MUSIC_OBJECT s, int d) => d == 1 ? s.Normal : d == 2 ? s.Hard : s.Expert;

		// A chart: "time_ms lane" lines, denser for a higher level.
		static string Chart(R.MUSIC_OBJECT s, int d) {
			var b = new StringBuilder();
			int step = 2400 / (Level(s, d) + 3), n = 0;
			for (int t = 2000; t < s.PlayTime * 1000 - 1000; t += step, n++)
				b.AppendFormat("{0} {1}\n", t, (n * (d + 1) + s.Index) % 4);
			return b.ToString();
		}

		// The song file: a WAV of silence (PCM 8-bit mono 8000 Hz), as long as the song.
		static byte[] Wav(int seconds) {
			int n = seconds * 8000;
			var m = new MemoryStream();
			var w = new BinaryWriter(m);
			w.Write("RIFF"u8); w.Write(36 + n); w.Write("WAVEfmt "u8); w.Write(16); w.Write((short)1); w.Write((short)1);
			w.Write(8000); w.Write(8000); w.Write((short)1); w.Write((short)8); w.Write("data"u8); w.Write(n);
			w.Write(Enumerable.Repeat((byte)128, n).ToArray());
			return m.ToArray();
		}
	}
}
