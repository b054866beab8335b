/*
 * Tests unlocks by booting through Progression, playing each run to game over with no input and
 * setting the run's results in the callback once the continue offer is up, then reading the saved
 * prefs and the overlay panels. NewRound hides the last run's panels and presses Start, so several
 * runs share one boot and its saved progress.
 */
using System;
using UnityEngine;
using Xunit;
using P = GuiOverlayWindowManager.Panel;

/// <summary>Job: unlocks. The unlock modules check their class's conditions when a run ends.</summary>
public class UnlockTests
{
	/// <summary>A run with no input to game over; during the continue offer the run's results are set as play would have left them.</summary>
	static void Run(HostCommands host, Action during)
	{
		Progression.Start(host);
		while (!Control.Instance.isWaitingContinue)
			TestGame.Frames(10);
		// The results are set while the continue offer waits, so they are already in place when
		// the run ends.
		during();
		Progression.UntilGameOver();
		TestGame.Frames(120);
	}

	static bool Shown(P panel) => GuiOverlayWindowManager.Instance.panels[(int)panel].activeInHierarchy;

	/// <summary>The saved count of the group's first character (nothing saved: none).</summary>
	static int FirstCharacter(string group)
	{
		int[] saved = PlayerPrefsX.GetIntArray("currentAvailability" + group);
		// An empty saved array counts as zero.
		return saved.Length > 0 ? saved[0] : 0;
	}

	static void NewRound(HostCommands host)
	{
		// Without this, a panel shown after the previous run would still count as shown after the
		// next one.
		GuiOverlayWindowManager.Instance.HidePanels();
		TestGame.Type(host, "axis Start 1", "frames 2", "axis Start 0");
	}

	[Fact]
	public void TheFifthRunToWaveFiveUnlocksTheFirstSuperheroSavedAndShowsItOnce()
	{
		// The saved count starts at 3. The first run raises it to 4 with no unlock, the second
		// reaches 5 and unlocks, and the third finds the character already owned and shows no
		// panel.
		HostCommands host = Progression.Boot("s\tindividualConditionTargetsValuesSUPERHEROES\t3,0,0,0\n");
		Run(host, () => Control.Instance.wavesBeaten = 5);
		Assert.Equal(new[] { 4, 0, 0, 0 }, PlayerPrefsX.GetIntArray("individualConditionTargetsValuesSUPERHEROES"));
		Assert.Equal(0, FirstCharacter("SUPERHEROES"));
		Assert.False(Shown(P.characterUnlocked));

		NewRound(host);
		Run(host, () => Control.Instance.wavesBeaten = 5);
		Assert.Equal(1, FirstCharacter("SUPERHEROES"));
		Assert.True(Shown(P.characterUnlocked));

		NewRound(host);
		Run(host, () => Control.Instance.wavesBeaten = 5);
		Assert.Equal(1, FirstCharacter("SUPERHEROES"));
		Assert.False(Shown(P.characterUnlocked));
	}

	[Theory]
	[InlineData(50, 1)]
	[InlineData(49, 0)]
	public void FiftyCoinsInOneRunUnlockTheFirstGangBeast(int coins, int unlocked)
	{
		HostCommands host = Progression.Boot();
		Run(host, () => StatisticsManager.CollectCoins(coins));
		Assert.Equal(unlocked, FirstCharacter("GANGBEASTS"));
		Assert.Equal(unlocked == 1, Shown(P.characterUnlocked));
	}

	[Fact]
	public void TenContinuesBringTheFaithIncidentAndTheRunMakesTheClassAvailable()
	{
		HostCommands host = Progression.Boot("i\tstats.continuesUsed\t10\n");
		Run(host, () => { });
		Assert.False(PlayerPrefsX.GetBool("classCurrentlyLockedFAITH", true));
		Assert.True(Shown(P.classAvailable));

		NewRound(host);
		Run(host, () => { });
		Assert.False(Shown(P.classAvailable));
	}
}
