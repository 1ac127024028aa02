// Starts a Host program (the built Host.dll) as a user would in a terminal: its own prefs file, a port offset shared
// with its peers, commands typed on its standard input; keeps every line it printed.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

public sealed class Peer : IDisposable {
	public readonly List<string> log = new List<string>();
	readonly string prefs = Path.GetTempFileName();
	readonly Process process;

	/// <summary>A port offset for one session of programs, apart from other test runs.</summary>
	public static int Ports(){
		return 16000 + Random.Shared.Next(600) * 20;
	}

	/// <summary>Starts the program at the scene; prefs are lines of its prefs file (key, tab, i or s, tab, value).</summary>
	public Peer(string scene, int ports, params string[] prefs){
		File.WriteAllLines(this.prefs, prefs);
		ProcessStartInfo start = new ProcessStartInfo("dotnet");
		foreach (string arg in new string[] { typeof(Scenes).Assembly.Location, "--scene", scene, "--prefs", this.prefs, "--port-offset", ports.ToString() }) {
			start.ArgumentList.Add(arg);
		}
		start.RedirectStandardInput = true;
		start.RedirectStandardOutput = true;
		process = Process.Start(start);
		process.OutputDataReceived += (sender, line) => {
			if (line.Data != null) {
				lock (log) {
					log.Add(line.Data);
				}
			}
		};
		process.BeginOutputReadLine();
	}

	public void Do(params string[] commands){
		foreach (string command in commands) {
			process.StandardInput.WriteLine(command);
		}
		process.StandardInput.Flush();
	}

	/// <summary>Waits until the program printed a line starting with text (that many times), giving it the poll
	/// command, if any, each quarter second (e.g. "screen" to wait for a draw).</summary>
	public void Until(string text, int times = 1, string poll = null){
		for (DateTime end = DateTime.Now.AddSeconds(30); Lines().FindAll(line => line.StartsWith(text)).Count < times; Thread.Sleep(poll == null ? 50 : 250)) {
			Assert.True(DateTime.Now < end, "no \"" + text + "\" in:\n" + string.Join("\n", Lines()));
			if (poll != null) {
				Do(poll);
			}
		}
	}

	public bool Printed(string text){
		return Lines().Exists(line => line.StartsWith(text));
	}

	public List<string> Lines(){
		lock (log) {
			return new List<string>(log);
		}
	}

	/// <summary>What the program saved under the key, as the prefs command prints it.</summary>
	public string Pref(string key){
		foreach (string line in File.ReadAllLines(prefs)) {
			string[] parts = line.Split('\t');
			if (parts[0] == key) {
				return parts[2];
			}
		}
		return null;
	}

	/// <summary>Ends the program with the quit command and waits until it has printed all.</summary>
	public void Quit(){
		Do("quit");
		process.WaitForExit();
	}

	/// <summary>Ends the program at once, as closing its window would.</summary>
	public void Dispose(){
		if (!process.HasExited) {
			process.Kill();
		}
		process.WaitForExit();
		File.Delete(prefs);
	}
}
