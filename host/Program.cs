using System;
using UnityEngine;

/// <summary>
/// Starts the game as the engine would: registers the scenes, loads "Progress", runs frames and takes
/// typed commands from standard input, one a line, until the input ends or `quit`.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		var commands = HostCommands.Boot();
		string line;
		while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
		{
			if (!commands.Run(line))
				break;
		}
		PlayerPrefs.Save();
		return 0;
	}
}
