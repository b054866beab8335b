using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// A lifetime statistic at its threshold starts the class's incident
/// during a run: the incident banner, the incident's weather (kept for the run), the next wave held
/// until the banner is gone, then a player's comment and the run goes on. The players jump on their own
/// (the debug panel's bots).
/// </summary>
public class IncidentTests
{
	static string Classes(int glitches)
	{
		var counts = new int[30];
		counts[(int)UnlockClassEnum.GLITCHFIELD] = glitches;
		return "s\tstats.classActions\t" + string.Join(",", counts) + "\n";
	}

	/// <summary>Boots past the tutorials with the given saved statistics, starts a run and turns the bots on.</summary>
	static HostCommands StartRun(string saved)
	{
		// two players: a player count chosen in an earlier boot is forgotten
		HostCommands host = TestGame.BootWith("i\tJumping\t1\n" + TestGame.NoTutorials + saved, 120);
		TestGame.Type(host, "key Space", "frames 2", "keyup Space");
		CHEATER.Instance.ToggleAutopilot();
		return host;
	}

	static GUIIncidentPanel Panel => GUIIncidentPanel.Instance;

	[Theory]
	[InlineData("i\tstats.continuesUsed\t10\n", "faith", EnvironmentManager.Type.faith)]
	[InlineData("i\tstats.totalPeopleHit\t100\n", "undead", EnvironmentManager.Type.eerie)]
	[InlineData("glitches", "glitchField", EnvironmentManager.Type.glitchField)]
	public void TheThresholdStartsTheIncidentWithItsBannerAndWeatherAndTheRunGoesOn(string saved, string incident, EnvironmentManager.Type weather)
	{
		StartRun(saved == "glitches" ? Classes(10) : saved);
		TestGame.Frames(40);

		Assert.True(Control.Instance.incidentHappened);
		Assert.True(Panel.incidentPanel.activeInHierarchy);
		Assert.Equal(TranslationManager.GetUITranslation("Incident_" + incident + "_title"), Panel.title.text);
		Assert.Equal(weather, EnvironmentManager.Instance.currentEnvironment);

		TestGame.Frames(480);

		Assert.False(Panel.incidentPanel.activeInHierarchy);
		Assert.False(Control.Instance.incidentHappened);
		Assert.Equal(TranslationManager.GetUITranslation("Incident_" + incident + "_bubbleComment"), InGameBubbleManager.Instance.bubbleText.text);
		Assert.Equal(Control.State.gameplay, Control.Instance.mode);
		Assert.Equal(3, Control.wave);
		Assert.Equal(weather, EnvironmentManager.Instance.currentEnvironment);
	}

	[Theory]
	[InlineData("i\tstats.continuesUsed\t9\n")]
	[InlineData("i\tstats.totalPeopleHit\t99\n")]
	[InlineData("glitches")]
	public void OneShortOfTheThresholdNoIncidentHappens(string saved)
	{
		StartRun(saved == "glitches" ? Classes(9) : saved);
		TestGame.Frames(300);

		Assert.False(Panel.incidentPanel.activeInHierarchy);
		Assert.Equal(2, Control.wave);
		Assert.NotEqual(EnvironmentManager.Type.faith, EnvironmentManager.Instance.currentEnvironment);
		Assert.False(EnvironmentManager.Instance.weatherblock);
	}

	[Fact]
	public void AWaveEndingDuringTheIncidentWaitsForTheBanner()
	{
		StartRun("");
		TestGame.Frames(100);
		// the tenth continue of the player's life, half-way through the first wave
		StatisticsManager.statsObject.continuesUsed = 10;
		for (int i = 0; i < 300 && !Control.Instance.incidentSpawnWaiting; i++)
			TestGame.Frames(1);

		Assert.True(Control.Instance.incidentHappened);
		TestGame.Frames(60);
		Assert.Equal(1, Control.wave);

		TestGame.Frames(120);
		Assert.False(Control.Instance.incidentHappened);
		Assert.Equal(2, Control.wave);
	}

	/// <summary>The host's fifth obstacle is the flying saucer, unlocked at wave 15: a wave ending at or past it
	/// brings the visitors; the run's end unlocks their class, Broforce and the first visitor.</summary>
	[Theory]
	[InlineData(15, true)]
	[InlineData(14, false)]
	public void ReachingTheAlienWaveBringsTheVisitorsAndTheRunsEndUnlocksThem(int wave, bool incident)
	{
		StartRun("");
		Assert.Equal("WAVE_SINGLE_alienUfo", Spawner.Instance.obstacleUnlockWavesList[15]);
		TestGame.Frames(60);
		Control.Instance.SetWave(wave);
		for (int i = 0; i < 300 && Control.Instance.wavesBeaten != wave; i++)
			TestGame.Frames(1);
		TestGame.Frames(1);

		Assert.Equal(incident, Panel.incidentPanel.activeInHierarchy);
		Assert.Equal(incident, EnvironmentManager.Instance.currentEnvironment == EnvironmentManager.Type.alien);
		if (incident)
		{
			Assert.Equal(TranslationManager.GetUITranslation("Incident_alien_title"), Panel.title.text);
			TestGame.Frames(480);
			Assert.False(Panel.incidentPanel.activeInHierarchy);
			Assert.Equal(Control.State.gameplay, Control.Instance.mode);
			Assert.Equal(wave + 1, Control.wave);
			Assert.Equal(EnvironmentManager.Type.alien, EnvironmentManager.Instance.currentEnvironment);
		}

		Persistence.AUTOPILOT = false;
		Progression.UntilGameOver();
		TestGame.Frames(120);
		Assert.Equal(!incident, PlayerPrefsX.GetBool("classCurrentlyLockedALIENS", true));
		Assert.Equal(!incident, PlayerPrefsX.GetBool("classCurrentlyLockedBROFORCE", true));
		Assert.Equal(incident ? 1 : 0, PlayerPrefsX.GetIntArray("currentAvailabilityALIENS").FirstOrDefault());
		Assert.Equal(incident, GuiOverlayWindowManager.Instance.panels[(int)GuiOverlayWindowManager.Panel.characterUnlocked].activeInHierarchy);
	}
}
