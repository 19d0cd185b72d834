// The game as the start (player/) joins it, against the server stand-in on a free loopback port, touched
// with the console's own commands. Each GameRun is a new phone: its own data folder, so a new guest.
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

public sealed class GameRun {
	static GameServer.Server server;
	static int port;

	public GameRun() {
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
		Until(() => !NetworkManager.instance.IsProcessing(), "reply to " + line);
		Frames(5);
		return r;
	}

	public string Screen() { return Phone.Run("show"); }
}
