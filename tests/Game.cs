// Drives the host's registered scenes in-process, with the host's own commands, and keeps what the game printed.
using System;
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

	/// <summary>A solo stage as the menus leave it (OnePlay, connected and Player_number 0), with the chosen weapon
	/// (0 gunner, 1 blader), one second in: the player A has spawned at the origin, the boss stands 25 ahead.</summary>
	public static Game Stage(string scene, int type = 0){
		Game game = new Game(scene);
		PlayerPrefs.SetInt("type", type);
		game.Do("wait 1");
		return game;
	}

	/// <summary>Whether the last frame drew something with this name or text.</summary>
	public static bool Drawn(string what){
		return Engine.Draws().Exists(d => d.Contains(what));
	}

	/// <summary>Steps frames until the condition holds or the seconds run out.</summary>
	public static bool Until(Func<bool> condition, float seconds){
		for (int frame = 0; frame < seconds * 60 && !condition(); frame++) {
			Engine.Step();
		}
		return condition();
	}
}
