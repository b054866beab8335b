using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

/// <summary>Jobs of the high-score run (issue 8): start a run, controls, waves, collecting.</summary>
public class RunTests
{
	readonly ITestOutputHelper output;
	public RunTests(ITestOutputHelper output) => this.output = output;

	/// <summary>Boots past the first-play tutorial to the start screen.</summary>
	static HostCommands BootToStart()
	{
		string prefs = TestGame.NewPrefsFile();
		TestGame.Boot(prefs);
		foreach (string flag in new[] { "Jumping", "Swiping", "JumpHigher", "Vehicles" })
			PlayerPrefsX.SetBool(flag, true);
		PlayerPrefs.Save();
		HostCommands host = TestGame.Boot(prefs);
		TestGame.Frames(120);
		return host;
	}

	[Fact]
	public void Diag()
	{
		HostCommands host = BootToStart();
		TestGame.Type(host, "key Space", "frames 1", "keyup Space");
		for (int i = 0; i < 20; i++)
		{
			TestGame.Frames(15);
			var pl = CreatePlayers.Instance.playersList;
			output.WriteLine($"{i} mode {Control.Instance.mode} wave {Control.Instance.wavesBeaten} cur {Control.currentPlayers} speed {Control.WAVESPEED} coins {(int)CoinBank.COINS} "
				+ string.Join(" | ", pl.Select(p => p.transform.position + " dead " + p.GetComponent<PlayerIdentifier>().plc?.dead + " j " + p.GetComponent<PlayerIdentifier>().plc?.jumping)));
		}
	}
}
