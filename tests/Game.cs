// Drives the host's registered scenes in-process, with the host's own commands, and keeps what the game printed.
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Game {
	public readonly List<string> log = new List<string>();

	public Game(string scene){
		Scenes.Register();
		Engine.Reset();
		Engine.Output = log.Add;
		Network.PortOffset = 6000 + System.Environment.ProcessId % 500 * 20;
		Engine.SetScreen(1920, 1080);
		Engine.Start(scene);
	}

	/// <summary>Applies the commands as the host does; each wait runs that many seconds of frames.</summary>
	public void Do(params string[] commands){
		foreach (string command in commands) {
			Engine.Run(Commands.Execute(command));
		}
	}

	public string Scene { get { return Application.loadedLevelName; } }
}
