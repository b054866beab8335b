using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one process-wide world: tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Boots the game through the host's scenes with a fresh prefs file, as `dotnet run --project host` does.
/// </summary>
public static class TestGame
{
	public static HostCommands Boot(string prefsFile = null)
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile ?? NewPrefsFile());
		// each test starts the cosmetic random stream afresh, as a new start of the program does
		typeof(GRND).GetField("generator", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new System.Random(1));
		return HostCommands.Boot();
	}

	public static string NewPrefsFile() => Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");

	public static void Frames(int n) => HostCommands.Frames(n);

	/// <summary>Runs typed commands, one a line, as the host reads them.</summary>
	public static void Type(HostCommands host, params string[] lines)
	{
		foreach (string line in lines)
			host.Run(line);
	}
}
