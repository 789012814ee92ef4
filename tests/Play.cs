using System;
using System.Diagnostics;
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;

/// <summary>Runs the start on a list of command lines, in a fresh folder (so with no saved progress) unless one is given; a run still going after a minute is killed.</summary>
static class Play
{
	public static string NewFolder() => Directory.CreateTempSubdirectory("truck").FullName;

	public static string Run(params string[] commands) => RunIn(NewFolder(), null, commands);

	public static string RunIn(string folder, string server, params string[] commands)
	{
		var start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Start.dll") + "\" " + server)
		{
			WorkingDirectory = folder,
			RedirectStandardInput = true,
			RedirectStandardOutput = true
		};
		using var process = Process.Start(start);
		foreach (var command in commands) process.StandardInput.WriteLine(command);
		process.StandardInput.Close();
		var output = process.StandardOutput.ReadToEndAsync();
		if (!process.WaitForExit(60000)) process.Kill();
		return output.Result;
	}

	/// <summary>The commands that open the game scene and start level n, as a click on its button would, then the given ones.</summary>
	public static string[] Level(int n, params string[] then) => new[] { "click Play", "wait 1", "send GManager LevelClicked " + n, "wait 0.1" }.Concat(then).ToArray();

	/// <summary>The part of the output after the last line that starts with marker.</summary>
	public static string After(string output, string marker) => output.Substring(output.LastIndexOf(marker, StringComparison.Ordinal));

	/// <summary>The output after each show, up to the next one.</summary>
	public static string[] Shows(string output) => output.Split("screen:\n")[1..];

	public static int Count(string output, string pattern) => Regex.Matches(output, pattern).Count;
}
