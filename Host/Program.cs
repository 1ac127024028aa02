// The host example: does Unity's part. It registers the game's scenes and prefabs (Scenes), runs the frame loop
// in real time and turns typed commands into input. Usage: dotnet run --project Host [-- --scene NAME]
// [--screen WIDTHxHEIGHT] [--prefs FILE] [--port-offset N]
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

public static class Program {
	public static int Main(string[] args){
		string scene = "TitleScene";
		string prefs = "PlayerPrefs.txt";
		int width = 1920, height = 1080;
		for (int i = 0; i + 1 < args.Length; i += 2) {
			if (args[i] == "--scene") {
				scene = args[i + 1];
			} else if (args[i] == "--prefs") {
				prefs = args[i + 1];
			} else if (args[i] == "--port-offset") {
				Network.PortOffset = int.Parse(args[i + 1]);
			} else if (args[i] == "--screen") {
				string[] size = args[i + 1].Split('x');
				width = int.Parse(size[0]);
				height = int.Parse(size[1]);
			}
		}
		// A line the scripts repeat every frame (an error, a debug print) is printed once, until a frame passes
		// without it.
		HashSet<string> last_frame = new HashSet<string>(), this_frame = null;
		Engine.Output = line => {
			if (this_frame == null || !last_frame.Contains(line)) {
				Console.WriteLine(line);
			}
			if (this_frame != null) {
				this_frame.Add(line);
			}
		};
		Scenes.Register();
		Engine.Reset();
		PlayerPrefs.File = prefs;
		Engine.SetScreen(width, height);
		Engine.Start(scene);

		BlockingCollection<string> lines = new BlockingCollection<string>();
		Thread reader = new Thread(() => {
			string line;
			while ((line = Console.ReadLine()) != null) {
				lines.Add(line);
			}
			lines.CompleteAdding();
		});
		reader.IsBackground = true;
		reader.Start();

		Stopwatch clock = Stopwatch.StartNew();
		double hold_until = 0;
		long frame = 0;
		while (true) {
			string command;
			while (clock.Elapsed.TotalSeconds >= hold_until && lines.TryTake(out command)) {
				float wait = Commands.Execute(command);
				if (wait < 0) {
					return 0;
				}
				hold_until = clock.Elapsed.TotalSeconds + wait;
			}
			if (lines.IsCompleted && clock.Elapsed.TotalSeconds >= hold_until) {
				return 0;
			}
			this_frame = new HashSet<string>();
			Engine.Step();
			last_frame = this_frame;
			this_frame = null;
			if (Engine.QuitRequested) {
				return 0;
			}
			frame++;
			double ahead = frame * Engine.FrameTime - clock.Elapsed.TotalSeconds;
			if (ahead > 0) {
				Thread.Sleep(TimeSpan.FromSeconds(ahead));
			}
		}
	}
}
