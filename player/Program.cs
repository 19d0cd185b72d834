// The start: does Unity's part for the game's scripts. Builds the scenes, loads scene 0 and runs frames
// about 30 a second; between frames it reads the phone's touches from standard input (see Phone.Run),
// one command a line (# starts a comment line). As a player waits for the screen, a command runs once
// the one before has had a second and no server reply is awaited; one whose object is not on screen
// yet is tried again for 10 seconds.
// `quit`, the end of input or the game's own Application.Quit ends the program.
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

public static class Program {
	public static void Main() {
		var input = new BlockingCollection<string>();
		new Thread(() => {
			string line;
			while((line = System.Console.ReadLine()) != null) input.Add(line);
			input.Add("quit");
		}) { IsBackground = true }.Start();

		Phone.RegisterScenes();
		Application.LoadLevel(0);
		Stopwatch clock = Stopwatch.StartNew();
		string pending = null;
		GameObject mark = null;
		int frames = 0, tries = 0;
		for(long frame = 1; !Engine.quit; frame++) {
			bool waiting = frames < 30 || NetworkManager.instance.IsProcessing() && frames < 300;
			if(pending == null && !waiting && input.TryTake(out pending)) {
				if(pending.Trim() == "quit") break;
				if(pending.Trim() == "" || pending[0] == '#') pending = null;
				tries = 300;
			}
			if(pending != null && !waiting) {
				string r = Phone.Run(pending);
				if(r != null || --tries == 0) {
					System.Console.WriteLine("> " + (r ?? "not on screen: " + pending));
					pending = null;
					frames = 0;
				}
			}
			Engine.Frame();
			frames++;
			// A new scene (its last root gone) is looked at for a second too.
			if((object)mark != null && mark == null) frames = 0;
			GameObject[] roots = Engine.Roots();
			mark = roots.Length > 0 ? roots[roots.Length - 1] : null;
			long wait = frame * 1000 / 30 - clock.ElapsedMilliseconds;
			if(wait > 0) Thread.Sleep((int)wait);
		}
	}
}
