// The host's typed commands, one a line. Positions are percent of the screen from the top left.
using System;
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
