// Stand-in for the game's server and CDN, as a console program: dotnet run --project stubs/GameServer -- 8650
using System;
using System.Threading;

namespace GameServer {
	public static class Program {
		public static void Main(string[] args) {
			int port = args.Length > 0 ? int.Parse(args[0]) : 8650;
			Server.Start(port);
			Console.WriteLine("game server stand-in on http://127.0.0.1:{0}/", port);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
