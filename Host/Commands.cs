// The host's typed commands, one a line. Positions are percent of the screen from the top left.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Commands {
	/// <summary>Applies one command; returns the seconds to hold the next one, or -1 to quit.</summary>
	public static float Execute(string line){
		string[] word = line.Trim().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0) {
			return 0;
		}
		try {
			return Apply(line, word);
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
			Engine.Output("[host] bad command: " + line);
			return 0;
		}
	}

	static float Apply(string line, string[] word){
		switch (word[0]) {
		case "click":
			Engine.Press(X(word[1]), Y(word[2]));
			Engine.Release();
			break;
		case "press":
			Engine.Press(X(word[1]), Y(word[2]));
			break;
		case "move":
			Engine.Move(X(word[1]), Y(word[2]));
			break;
		case "release":
			Engine.Release();
			break;
		case "type":
			Engine.Type(line.Trim().Substring(4).TrimStart());
			break;
		case "key":
			if (word[1].Equals("backspace", StringComparison.OrdinalIgnoreCase)) {
				Engine.Type("\b");
			} else {
				Engine.Key((KeyCode)Enum.Parse(typeof(KeyCode), word[1], true));
			}
			break;
		case "heading":
			Engine.Heading(Number(word[1]));
			break;
		case "tilt":
			// The angle the phone's back camera points above the horizon: gravity in the phone's axes.
			double pitch = Number(word[1]) * Math.PI / 180;
			Engine.Gravity(new Vector3(0, (float)-Math.Cos(pitch), (float)Math.Sin(pitch)));
			break;
		case "step":
			// A step jolts the phone forward: 0.5 g of user acceleration for a tenth of a second.
			Engine.Accelerate(Frames(0.1f, t => new Vector3(0, 0, 0.5f)));
			break;
		case "pinch":
			// Two fingers about the centre, FROM to TO percent of the screen width apart over S seconds, then lifted;
			// the next command waits for the gesture.
			float from = Number(word[1]), to = Number(word[2]), seconds = Number(word[3]);
			Engine.Touches(Frames(seconds, t => Fingers(from + (to - from) * t)));
			Engine.Touches(new Vector2[][] { new Vector2[0] });
			return seconds;
		case "wait":
			return Number(word[1]);
		case "screen":
			Engine.Output("[screen] " + Application.loadedLevelName);
			foreach (string draw in Engine.Draws()) {
				Engine.Output("  " + draw);
			}
			break;
		case "prefs":
			foreach (string pref in PlayerPrefs.List()) {
				Engine.Output("[prefs] " + pref);
			}
			break;
		case "quit":
			return -1;
		default:
			Engine.Output("[host] unknown command: " + line);
			break;
		}
		return 0;
	}

	/// <summary>One value a frame for the given seconds, from the fraction of the time gone (0 to 1).</summary>
	static IEnumerable<T> Frames<T>(float seconds, Func<float, T> at){
		int frames = Math.Max(1, (int)Math.Round(seconds / Engine.FrameTime));
		for (int i = 0; i < frames; i++) {
			yield return at(frames == 1 ? 1 : (float)i / (frames - 1));
		}
	}

	static Vector2[] Fingers(float apart){
		float half = apart * Screen.width / 200;
		return new Vector2[] { new Vector2(Screen.width / 2f - half, Screen.height / 2f), new Vector2(Screen.width / 2f + half, Screen.height / 2f) };
	}

	static float Number(string text){
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static float X(string percent){
		return Number(percent) * Screen.width / 100;
	}

	static float Y(string percent){
		return Screen.height - Number(percent) * Screen.height / 100;
	}
}
