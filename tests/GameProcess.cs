using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

// Runs the start (the built example) as a process of its own with its own saves folder, since the
// game's statics live as long as the process.
public sealed class GameProcess : IDisposable
{
	readonly Process process;
	readonly List<string> lines = new List<string>();
	readonly object gate = new object();
	public string SaveDir { get; }

	public GameProcess(string saveDir = null, string scenario = null)
	{
		SaveDir = saveDir ?? NewSaveDir();
		var info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Example.dll") + "\"")
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			UseShellExecute = false,
		};
		info.Environment["GAME_SAVE_DIR"] = SaveDir;
		if (scenario != null)
		{
			// The test's own code (StartupHook in this assembly) sets the scenario up in the game's process.
			info.Environment["DOTNET_STARTUP_HOOKS"] = typeof(GameProcess).Assembly.Location;
			info.Environment["GAME_TEST_SCENARIO"] = scenario;
		}
		process = Process.Start(info);
		process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (gate) { lines.Add(e.Data); Monitor.PulseAll(gate); } };
		process.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (gate) { lines.Add("stderr: " + e.Data); } };
		process.BeginOutputReadLine();
		process.BeginErrorReadLine();
	}

	public static string NewSaveDir()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	/// <summary>Sends commands and waits until the game has done them; returns what they printed.</summary>
	public string Send(params string[] commands)
	{
		int start;
		lock (gate) start = lines.Count;
		foreach (string c in commands)
			process.StandardInput.WriteLine(c);
		// A show marks the end of the batch, so its "end" line tells that every command was done.
		process.StandardInput.WriteLine("show");
		process.StandardInput.Flush();
		var sb = new StringBuilder();
		lock (gate)
		{
			int i = start;
			DateTime deadline = DateTime.UtcNow.AddSeconds(120);
			while (true)
			{
				while (i < lines.Count)
				{
					string l = lines[i++];
					if (l == "end") return sb.ToString();
					sb.AppendLine(l);
				}
				if (process.HasExited || DateTime.UtcNow > deadline)
					throw new Exception("the game stopped answering:\n" + sb);
				System.Threading.Monitor.Wait(gate, 1000);
			}
		}
	}

	public void Dispose()
	{
		try { process.StandardInput.Close(); process.WaitForExit(30000); }
		finally { if (!process.HasExited) process.Kill(); process.Dispose(); }
	}

	/// <summary>Runs a whole session in a fresh process and returns everything it printed.</summary>
	public static string Run(string saveDir, params string[] commands)
	{
		using (var game = new GameProcess(saveDir))
			return game.Send(commands);
	}

	public static void AssertHas(string output, string expected)
	{
		Assert.True(output.Contains(expected), "expected \"" + expected + "\" in:\n" + output);
	}
}
