using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

// Tests share the engine's and the scripts' static state, so none run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example as a user does, in a fresh process, types commands and reads what it prints.</summary>
public sealed class Game : IDisposable
{
	public readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

	public string Play(params string[] commands)
	{
		string root = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(root, "example", "Example.csproj")))
		{
			root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
		}
		string configuration = new DirectoryInfo(AppContext.BaseDirectory).Parent.Name;
		ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(root, "example", "bin", configuration, "net10.0", "Example.dll"))
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true
		};
		start.Environment["GAME_DATA"] = DataPath;
		using (Process process = Process.Start(start))
		{
			System.Threading.Tasks.Task<string> error = process.StandardError.ReadToEndAsync();
			System.Threading.Tasks.Task<string> output = process.StandardOutput.ReadToEndAsync();
			process.StandardInput.Write(string.Join("\n", commands) + "\n");
			process.StandardInput.Close();
			Assert.True(process.WaitForExit(300000), "the example did not finish");
			string printed = output.Result + error.Result;
			Assert.DoesNotContain("Exception", printed);
			return printed;
		}
	}

	/// <summary>The lines of the last "show" in the output.</summary>
	public static string[] LastScreen(string output)
	{
		string[] lines = output.Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
		int start = Array.FindLastIndex(lines, l => l.StartsWith("scene: "));
		return lines.Skip(start).TakeWhile((l, i) => i == 0 || l.StartsWith("  ")).ToArray();
	}

	/// <summary>The nth "show" in the output, counted from 1.</summary>
	public static string[] Screen(string output, int nth)
	{
		return LastScreen("scene: " + output.Split("scene: ")[nth]);
	}

	public void Dispose()
	{
		if (Directory.Exists(DataPath))
		{
			Directory.Delete(DataPath, true);
		}
	}
}
