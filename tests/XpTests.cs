/*
 * Runs games to game over with a set number of waves and starting XP, then checks the level-up
 * sequence. It covers the run's tally, the gauge crossing a level, the reward panel, the stored
 * level and points, the skip button, and the option that turns the sequence off. Level 0 needs 100
 * points and level 1 needs 200, and points left over carry into the next level.
 */
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>Job: XP and level-up. XP: 10 a wave, 1 a coin, 2 a passenger, each completed mission its reward.</summary>
public class XpTests
{
	/// <summary>A run that beats the given waves (set during the continue offer, as the passed waves would have) to game over.</summary>
	static HostCommands RunTo(int waves, string prefsLines)
	{
		HostCommands host = Progression.Boot(prefsLines);
		Progression.Start(host);
		while (!Control.Instance.isWaitingContinue)
			TestGame.Frames(10);
		// Set during the continue offer, so these waves count when the run ends.
		Control.Instance.wavesBeaten = waves;
		Progression.UntilGameOver();
		// The photo of the run is taken, then the XP is counted.
		for (int i = 0; i < 100 && !Progression.Sequence.levelUpPanel.activeInHierarchy && TeaserContainer.Instance.container.childCount == 0; i++)
			TestGame.Frames(2);
		return host;
	}

	static string Text(GameObject go, string child) => go.transform.Find(child).GetComponent<TMP_Text>().text;

	[Fact]
	public void TheSequenceCountsTheRunsXPIntoTheGaugeLevelsUpAndShowsTheReward()
	{
		// 90 points plus 30 for three waves make 120. That passes level 0's 100 and leaves 20 at
		// level 1.
		HostCommands host = RunTo(3, "i\txp.points\t90\n");
		Assert.Equal(1, XPLevelManager.XPLevel);
		Assert.Equal(20, XPLevelManager.XPPoints);
		GUILevelUpSequence seq = Progression.Sequence;
		Assert.True(seq.levelUpPanel.activeInHierarchy);
		// Waits for the tally line to be filled in.
		for (int i = 0; i < 100 && seq.tm.text == ""; i++)
			TestGame.Frames(2);
		Assert.Equal("3 WAVES <color=#FFAE00>30 XP", seq.tm.text);

		for (int i = 0; i < 200 && !seq.xpUpPanel.activeInHierarchy; i++)
			TestGame.Frames(5);
		// The gauge passed 100 of level 0 and counts on towards level 1's 200.
		Assert.True(seq.xpUpPanel.activeInHierarchy);
		Assert.Equal("1", seq.typeCurrent.text);
		Assert.Equal("LEVEL 1", Text(seq.xpUpPanel, "Headline"));
		Assert.Equal(TranslationManager.GetUITranslation("xp_level1_bonus"), Text(seq.xpUpPanel, "Reward"));
		// The level-up switches the environment to xpUP.
		Assert.Equal(EnvironmentManager.Type.xpUP, EnvironmentManager.Instance.currentEnvironment);
		TestGame.Frames(400);
		// Once the count is done, the gauge reads 20 of level 1's 200.
		Assert.Equal("20/200", seq.numbers.text);

		TestGame.Type(host, "click LevelUpOk", "frames 5");
		Assert.False(seq.levelUpPanel.activeInHierarchy);
		Assert.NotEmpty(TeaserContainer.Instance.container.GetComponentsInChildren<Teaser>());
	}

	[Fact]
	public void AfterALevelUpTheNextRunsTallyShowsThePanelInItsPlace()
	{
		HostCommands host = RunTo(3, "i\txp.points\t90\n");
		Transform panel = Progression.Sequence.levelUpPanel.transform;
		Vector3 place = panel.localPosition;
		TestGame.Frames(1000);
		// Lets the first sequence finish, closes it, and starts a new run with the Start axis.
		TestGame.Type(host, "click LevelUpOk", "frames 5", "axis Start 1", "frames 2", "axis Start 0", "frames 30");
		while (!Control.Instance.isWaitingContinue)
			TestGame.Frames(10);
		Control.Instance.wavesBeaten = 1;
		Progression.UntilGameOver();
		for (int i = 0; i < 100 && !panel.gameObject.activeInHierarchy; i++)
			TestGame.Frames(2);
		Assert.True(panel.gameObject.activeInHierarchy);
		// The panel comes back at the local position it had in the first sequence.
		Assert.Equal(place, panel.localPosition);
	}

	/// <summary>
	/// Rows give waves, starting points, and the expected level and points. 2 waves give 20 at
	/// level 0. 11 waves give 110, leaving 10 at level 1. 10 waves on top of 390 make 490, and
	/// taking away 100 and then 200 leaves 190 at level 2.
	/// </summary>
	[Theory]
	[InlineData(2, 0, 0, 20)]
	[InlineData(11, 0, 1, 10)]
	[InlineData(10, 390, 2, 190)]
	public void TheRunsXPCarriesOverEachLevelRequirement(int waves, int points, int level, int left)
	{
		RunTo(waves, $"i\txp.points\t{points}\n");
		Assert.Equal(level, PlayerPrefs.GetInt("xp.level"));
		Assert.Equal(left, PlayerPrefs.GetInt("xp.points"));
	}

	[Theory]
	[InlineData(95, true)]
	[InlineData(0, false)]
	public void TheSkipButtonEndsTheTallyShowingTheLevelUpFirstIfThereWasOne(int points, bool levelUp)
	{
		// 95 plus 20 reaches 115, a level-up; 0 plus 20 does not.
		HostCommands host = RunTo(2, $"i\txp.points\t{points}\n");
		TestGame.Frames(5);
		// Skip goes to the level-up panel when there was a level-up, otherwise straight to the
		// teasers.
		TestGame.Type(host, "click LevelUpPanel/SkipButton", "frames 2");
		GUILevelUpSequence seq = Progression.Sequence;
		Assert.Equal(levelUp, seq.xpUpPanel.activeInHierarchy);
		Assert.Equal(!levelUp, TeaserContainer.Instance.container.childCount > 0);

		if (levelUp)
			TestGame.Type(host, "click LevelUpOk", "frames 2");
		Assert.False(seq.levelUpPanel.activeInHierarchy);
		Assert.True(TeaserContainer.Instance.container.childCount > 0);
	}

	[Fact]
	public void WithTheXPOptionOffTheRunIsCountedWithoutTheSequence()
	{
		// The sequence is turned off, and 95 points plus 10 for one wave pass 100.
		HostCommands host = Progression.Boot("i\toptions.showXPSequence\t0\ni\txp.points\t95\n");
		Progression.Start(host);
		while (!Control.Instance.isWaitingContinue)
			TestGame.Frames(10);
		Control.Instance.wavesBeaten = 1;
		Progression.UntilGameOver();
		TestGame.Frames(60);
		Assert.Equal(1, XPLevelManager.XPLevel);
		Assert.False(Progression.Sequence.levelUpPanel.activeInHierarchy);
		Assert.True(TeaserContainer.Instance.container.childCount > 0);
	}
}
