using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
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
		RestoreStatics();
		return HostCommands.Boot();
	}

	static List<(FieldInfo field, object value)> initialStatics;

	/// <summary>The game's static fields as a new start of the program has them, so no test sees another's.</summary>
	static void RestoreStatics()
	{
		if (initialStatics == null)
		{
			initialStatics = new List<(FieldInfo, object)>();
			foreach (Type t in typeof(Control).Assembly.GetTypes())
				if (!t.ContainsGenericParameters && !t.IsDefined(typeof(CompilerGeneratedAttribute)))
					foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!f.IsLiteral && !f.IsInitOnly)
							initialStatics.Add((f, Copy(f.GetValue(null))));
		}
		foreach (var (field, value) in initialStatics)
			field.SetValue(null, Copy(value));
		// the cosmetic random stream starts afresh too
		typeof(GRND).GetField("generator", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new System.Random(1));
	}

	static object Copy(object value) => value switch
	{
		Array a => a.Clone(),
		IList or IDictionary when value.GetType().IsGenericType => Activator.CreateInstance(value.GetType(), value),
		_ => value,
	};

	/// <summary>A new start with these saved prefs lines (type, key, value, tab-separated), stepped some frames.</summary>
	public static HostCommands BootWith(string prefsLines, int frames)
	{
		string prefs = NewPrefsFile();
		File.WriteAllText(prefs, prefsLines);
		HostCommands host = Boot(prefs);
		Frames(frames);
		return host;
	}

	/// <summary>The saved flags of the tutorials after the first-play one (BootToStartScreen adds that one).</summary>
	public const string NoTutorials = "i\tSwiping\t1\ni\tJumpHigher\t1\ni\tVehicles\t1\n";

	public static string NewPrefsFile() => Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");

	public static void Frames(int n) => HostCommands.Frames(n);

	/// <summary>Runs typed commands, one a line, as the host reads them.</summary>
	public static void Type(HostCommands host, params string[] lines)
	{
		foreach (string line in lines)
			host.Run(line);
	}
}
