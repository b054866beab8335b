using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Boots with the tutorials done and the XP sequence on, runs to game over and its level-up sequence.</summary>
static class Progression
{
	public const string Flags = TestGame.NoTutorials + "i\toptions.showXPSequence\t1\n";

	public static HostCommands Boot(string prefsLines = "") => ScreensTests.BootToStartScreen(Flags + prefsLines);

	public static void Start(HostCommands host) => TestGame.Type(host, "key Space", "frames 1", "keyup Space", "frames 10");

	/// <summary>With no input the players die at the first wave and the continue offer times out.</summary>
	public static void UntilGameOver()
	{
		for (int i = 0; i < 300 && Control.Instance.mode != Control.State.gameover; i++)
			TestGame.Frames(10);
		Assert.Equal(Control.State.gameover, Control.Instance.mode);
	}

	public static GUILevelUpSequence Sequence => GUILevelUpSequence.Instance;

	/// <summary>Steps until the level-up sequence has handed over to the teasers (or the frames run out).</summary>
	public static void UntilTeasers(int frames = 3000)
	{
		for (int i = 0; i < frames / 10 && !TeaserContainer.Instance.container.Cast<Transform>().Any(); i++)
			TestGame.Frames(10);
	}

	public static int[] Slot(int i) => PlayerPrefsX.GetIntArray(MissionManager.slotKey + i);
}

/// <summary>Job: missions. A slot's prefs: type, prop, target, progress, complete, XP reward.</summary>
public class MissionTests
{
	static MissionBase Mission(int i) => MissionManager.Instance.missionList[i];

	[Theory]
	[InlineData(0, "")]
	// the second slot, open at level 1, is hidden in the run behind the first one's open mission
	[InlineData(1, "i\txp.level\t1\ns\tmissions.slot0\t2,0,99,0,0,50\n")]
	public void ARunThatCatchesTheLastCoinCompletesTheMissionSavedAndTheSequenceShowsItDone(int slot, string prefs)
	{
		HostCommands host = Progression.Boot(prefs + $"s\tmissions.slot{slot}\t0,0,20,19,0,50\n");
		// An environment that forces slow waves: each brings its coin waves ahead of it.
		EnvironmentManager.Instance.currentEnviroSpawner.forceSlowSpawn = true;
		Progression.Start(host);
		TestGame.Frames(160);
		Assert.True(Mission(slot).isComplete);
		Progression.UntilGameOver();

		Transform attach = Progression.Sequence.missionAttachAni.transform;
		for (int i = 0; i < 300 && Mission(slot).panel.panelRoot.parent != attach; i++)
			TestGame.Frames(5);
		Assert.True(Mission(slot).panel.panelRoot.gameObject.activeInHierarchy);
		Assert.True(Mission(slot).panel.completeMark.activeInHierarchy);
		Assert.Equal("20/20", Mission(slot).panel.progressText.text);
		Assert.Equal(new[] { 0, 0, 20, 20, 1, 50 }, Progression.Slot(slot));
	}

	[Theory]
	[InlineData(0, 1)]
	[InlineData(5, 4)]
	public void TheStartScreenButtonPausesWithAllMissionsAndTheSlotsOpenByLevel(int level, int open)
	{
		HostCommands host = Progression.Boot($"i\txp.level\t{level}\n");
		Assert.Equal(level.ToString(), GameObject.Find("StartMissionButton/Level").GetComponent<TMPro.TMP_Text>().text);

		TestGame.Type(host, "click StartMissionButton", "frames 5");
		Assert.True(GUIGamePause.Instance.isPaused);
		Assert.Equal(0f, Time.timeScale);
		MissionBase[] missions = MissionManager.Instance.missionList;
		Assert.All(missions, m => Assert.True(m.panel.panelRoot.gameObject.activeInHierarchy));
		Assert.Equal(open, missions.Count(m => m.panel.contentRoot.activeInHierarchy));
		Assert.Equal(4 - open, missions.Count(m => m.panel.lockedRoot.activeInHierarchy));

		TestGame.Type(host, "click ResumeButton", "frames 5");
		Assert.False(GUIGamePause.Instance.isPaused);
		Assert.False(missions[0].panel.panelRoot.gameObject.activeInHierarchy);
	}

	[Fact]
	public void InARunTheFirstOpenMissionShowsAndItsButtonPausesWithTheList()
	{
		HostCommands host = Progression.Boot("i\txp.level\t1\ns\tmissions.slot0\t2,1,5,5,1,50\n");
		Progression.Start(host);
		// Slot 0 was done in an earlier run: the new round gave it a new mission.
		Assert.False(Mission(0).isComplete);
		Assert.Equal(new[] { true, false, false, false }, MissionManager.Instance.missionList.Select(m => m.panel.panelRoot.gameObject.activeInHierarchy));

		TestGame.Type(host, "click Missions/MenuButton", "frames 2");
		Assert.True(GUIGamePause.Instance.isPaused);
		Assert.All(MissionManager.Instance.missionList, m => Assert.True(m.panel.panelRoot.gameObject.activeInHierarchy));
	}

	[Theory]
	[InlineData("0,0,20,5,0,50", 5)]
	[InlineData("1,0,20,5,0,40", 0)]
	public void ANewRoundKeepsTheProgressOfAMissionOverRunsButNotOfAOneRunMission(string saved, int progress)
	{
		Progression.Boot($"s\tmissions.slot0\t{saved}\n");
		Assert.Equal(progress, Mission(0).progress);
		Assert.Equal(progress, Progression.Slot(0)[3]);
	}

	[Fact]
	public void ALockedMissionOffersNoSkip()
	{
		HostCommands host = Progression.Boot();
		TestGame.Type(host, "click StartMissionButton", "frames 5");
		Assert.False(Mission(1).panel.skipButton.activeInHierarchy);
	}
}
