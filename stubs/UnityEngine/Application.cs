// Stand-in for the Unity engine: Application, Screen, Time, Debug, PlayerPrefs and the device odds and ends.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public enum RuntimePlatform {
		LinuxPlayer = 13,
		IPhonePlayer = 8,
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; } = string.Empty;

		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		/// <summary>Loads at the end of the frame; an unknown name prints Unity's error and changes nothing.</summary>
		public static void LoadLevel(string name){
			Engine.RequestLevel(name);
		}

		public static void OpenURL(string url){
			Engine.Output("[url] " + url);
		}

		public static void Quit(){
			Engine.QuitRequested = true;
		}
	}

	public static class Screen {
		public static int width { get; internal set; } = 1920;
		public static int height { get; internal set; } = 1080;
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; } = Engine.FrameTime;
		public static int frameCount { get; internal set; }
	}

	public static class Debug {
		public static void Log(object message){
			Engine.Output(message == null ? "Null" : message.ToString());
		}
	}

	public static class SystemInfo {
		public static string deviceModel { get { return Environment.MachineName; } }
	}

	public static class Handheld {
		public static void Vibrate(){
			Engine.Output("[vibrate]");
		}
	}

	public class WWW {
		public static string EscapeURL(string s){
			return Uri.EscapeDataString(s);
		}
	}

	/// <summary>Kept in memory and, when the host names a file, in that file (one "key<TAB>i|s<TAB>value" a line).</summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		/// <summary>The file the host names (null keeps the prefs in memory only); its saved values are read at once.</summary>
		public static string File {
			get { return file; }
			set {
				file = value;
				values.Clear();
				if (file != null && System.IO.File.Exists(file)) {
					foreach (string line in System.IO.File.ReadAllLines(file)) {
						string[] parts = line.Split('\t');
						if (parts.Length == 3) {
							values[parts[0]] = parts[1] == "i" ? (object)int.Parse(parts[2]) : parts[2];
						}
					}
				}
			}
		}

		public static int GetInt(string key){
			object value;
			return values.TryGetValue(key, out value) && value is int ? (int)value : 0;
		}

		public static string GetString(string key){
			return GetString(key, string.Empty);
		}

		public static string GetString(string key, string defaultValue){
			object value;
			return values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static void SetInt(string key, int value){
			values[key] = value;
			Save();
		}

		public static void SetString(string key, string value){
			values[key] = value;
			Save();
		}

		/// <summary>Every key and value, one a line, for the host's prefs command.</summary>
		public static List<string> List(){
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in values) {
				lines.Add(pair.Key + " = " + pair.Value);
			}
			lines.Sort(StringComparer.Ordinal);
			return lines;
		}

		internal static void Reset(){
			File = null;
		}

		static void Save(){
			if (file != null) {
				List<string> lines = new List<string>();
				foreach (KeyValuePair<string, object> pair in values) {
					lines.Add(pair.Key + "\t" + (pair.Value is int ? "i" : "s") + "\t" + pair.Value);
				}
				System.IO.File.WriteAllLines(file, lines);
			}
		}
	}
}
