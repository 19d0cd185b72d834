// The game as the start (player/) joins it, against the server stand-in on a free loopback port, touched
// with the console's own commands. Each GameRun is a new phone: its own data folder, so a new guest.
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

public sealed class GameRun {
	public static GameServer.Server server;
	static int port;
	// The game's statics as they were before any game code ran: a new phone starts, as a new process
	// does, with them (collections emptied).
	static Dictionary<FieldInfo, object> fresh;

	public GameRun() {
		var statics = typeof(Raldavik.GAME_DATA).Assembly.GetTypes().Where(t => t != typeof(Raldavik.SERVER_URL) && !t.ContainsGenericParameters)
			.SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly)).Where(f => !f.IsLiteral && !f.IsInitOnly);
		if(fresh == null) fresh = statics.ToDictionary(f => f, f => f.GetValue(null) is System.Collections.ICollection ? null : f.GetValue(null));
		foreach(var kv in fresh)
			if(kv.Key.GetValue(null) is System.Collections.IDictionary d) d.Clear();
			else if(kv.Key.GetValue(null) is System.Collections.IList l) l.Clear();
			else kv.Key.SetValue(null, kv.Value);
		if(server == null) {
			var l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			server = GameServer.Server.Start(port);
			foreach(FieldInfo f in typeof(Raldavik.SERVER_URL).GetFields(BindingFlags.Public | BindingFlags.Static))
				if(f.GetValue(null) is string url) f.SetValue(null, url.Replace(":8650/", ":" + port + "/"));
			Phone.RegisterScenes();
		}
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", Directory.CreateTempSubdirectory("game-test").FullName);
		Engine.Reset();
		Application.LoadLevel(0);
	}

	// Runs frames until cond holds; fails the test after max frames. A frame lets a millisecond pass, for
	// the replies that come over HTTP.
	public void Until(Func<bool> cond, string what, int max = 3000) {
		for(int i = 0; i < max; i++) {
			if(cond()) return;
			Engine.Frame();
			Thread.Sleep(1);
		}
		Assert.Fail("not reached: " + what);
	}

	public void Frames(int n) {
		for(int i = 0; i < n; i++) Engine.Frame();
	}

	// A console command, as the start runs it: tried until its object is on screen, then the frames pass
	// until the game has its server reply.
	public string Run(string line) {
		string r = null;
		Until(() => (r = Phone.Run(line)) != null, line, 300);
		Frames(30);
		Until(() => !NetworkManager.instance.IsProcessing() && !Sending(), "reply to " + line);
		Frames(5);
		return r;
	}

	public string Screen() { return Phone.Run("show"); }

	// RaldavikServer still has a request queued or on its way.
	static bool Sending() {
		Type t = typeof(RaldavikServer);
		return (bool)t.GetField("isSending", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(RaldavikServer.instance)
			|| ((System.Collections.ICollection)t.GetField("queue", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(RaldavikServer.instance)).Count > 0;
	}
}
