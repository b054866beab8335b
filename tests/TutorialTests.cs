using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The first start runs the jumping tutorial: bubbles ask the two
/// centre players to jump, two coins appear over them that only a sharp swipe (a tap) reaches, and two
/// hit coins end it (Jumping saved). The vehicles and jump-higher tips come in later games.
/// </summary>
public class TutorialTests
{
	static string Bubble() => InGameBubbleManager.Instance.bubble.activeSelf ? InGameBubbleManager.Instance.bubbleText.text : "";

	static string Text(string key) => TranslationManager.GetUITranslation(key);

	/// <summary>Both centre players (1 and 2 of two) press for the given frames, then step on.</summary>
	static void Jump(HostCommands host, int frames, int after)
	{
		TestGame.Type(host, "axis p1_action 1", "axis p2_action 1", "frames " + frames, "axis p1_action 0", "axis p2_action 0", "frames " + after);
	}

	/// <summary>Boots with the given saved lines and two players (a mode chosen in an earlier boot is forgotten).</summary>
	static HostCommands Boot(string saved)
	{
		return TestGame.BootWith(saved, 120);
	}

	[Fact]
	public void TheFirstStartTeachesJumpingWithTwoCoinsAndSavesIt()
	{
		HostCommands host = TestGame.Boot();
		TestGame.Frames(500);
		Assert.Equal(Text("tutorial_onBoarding_startC"), Bubble());
		Assert.Null(GameObject.Find("STARTSCREEN_GROUP"));

		Jump(host, 1, 150);
		Assert.Equal(Text("tutorial_onBoarding_startX"), Bubble());
		Assert.NotNull(Object.FindObjectOfType<TutorialCoinController>());

		// held presses jump too low for the coins: after three landings a player asks for a higher jump
		for (int i = 0; i < 3; i++)
			Jump(host, 8, 60);
		Assert.Contains(Bubble(), new[] { Text("tutorial_onBoarding_coins_higherA"), Text("tutorial_onBoarding_coins_higherB"), Text("tutorial_onBoarding_coins_higherC") });
		Assert.False(PlayerPrefsX.GetBool("Jumping", false));

		Jump(host, 1, 200);

		Assert.True(PlayerPrefsX.GetBool("Jumping", false));
		Assert.Equal(2, (int)CoinBank.COINS);
		Assert.NotNull(GameObject.Find("STARTSCREEN_GROUP"));
		Assert.Equal(Control.State.startscreen, Control.Instance.mode);
	}

	[Fact]
	public void TheFirstRunAfterTheTutorialEndsThoughItsHitCoinsLieOnTheRoad()
	{
		HostCommands host = TestGame.Boot();
		TestGame.Frames(500);
		Jump(host, 1, 150);
		Jump(host, 1, 200);
		Assert.True(PlayerPrefsX.GetBool("Jumping", false));

		// the waves drive through the coins' debris to the players
		TestGame.Type(host, "key Space", "frames 2", "keyup Space", "frames 1500");
		Assert.Equal(Control.State.gameover, Control.Instance.mode);
	}

	[Theory]
	[InlineData(1, true)]
	[InlineData(0, false)]
	public void TheVehiclesTipComesFromTheSecondGameOn(int gamesBefore, bool shown)
	{
		HostCommands host = Boot($"i\tJumping\t1\ni\tSwiping\t1\ni\tJumpHigher\t1\ni\tstats.totalGamesStarted\t{gamesBefore}\n");
		TestGame.Type(host, "key Space", "frames 2", "keyup Space", "frames 10");

		Assert.Equal(shown, Bubble() == Text("tutorial_vehiclesHarmYou_comment_0") || Bubble() == Text("tutorial_vehiclesHarmYou_comment_1"));
		Assert.Equal(shown ? 1 : 0, OptionsManager.vehiclesTutorialShown);
	}

	[Fact]
	public void ARunThatBeatNoWaveBringsTheJumpHigherTipIntoTheRestartedRun()
	{
		HostCommands host = Boot("i\tJumping\t1\ni\tSwiping\t1\ni\tVehicles\t1\n");
		TestGame.Type(host, "key Space", "frames 2", "keyup Space");
		for (int i = 0; i < 200 && Control.Instance.mode != Control.State.gameover; i++)
			TestGame.Frames(10);
		TestGame.Frames(60);

		TestGame.Type(host, "axis Start 1", "frames 2", "axis Start 0", "frames 40");

		Assert.Equal(Control.State.gameplay, Control.Instance.mode);
		Assert.Contains(Bubble(), new[] { Text("tutorial_jumpHigher_comment_0"), Text("tutorial_jumpHigher_comment_1") });
	}

	[Theory]
	[InlineData("s\tcurrentAvailabilityCATS\t1,1,1,0\n", true)]
	[InlineData("", false)]
	public void TheSwipeTipShowsOnTheStartScreenOnlyWithMoreThanTwoCharacters(string owned, bool shown)
	{
		Boot("i\tJumping\t1\ni\tJumpHigher\t1\ni\tVehicles\t1\n" + owned);

		Assert.Equal(shown, Bubble() == Text("tutorial_swipe_comment_0") || Bubble() == Text("tutorial_swipe_comment_1") || Bubble() == Text("tutorial_swipe_comment_2"));
	}

	static bool SwipeTip() => Bubble() == Text("tutorial_swipe_comment_0") || Bubble() == Text("tutorial_swipe_comment_1") || Bubble() == Text("tutorial_swipe_comment_2");

	/// <summary>On a touch device a swipe over a player's lane (TouchRaycastManager) ends the swipe tip for the
	/// session and counts it; at the desktop the action input only changes that player's avatar (DoJump), the
	/// tip stays.</summary>
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ASwipeOnATouchDeviceEndsTheSwipeTipAndCountsIt(bool touch)
	{
		HostCommands host = Boot("i\tJumping\t1\ni\tJumpHigher\t1\ni\tVehicles\t1\ns\tcurrentAvailabilityCATS\t1,1,1,0\n");
		Assert.True(SwipeTip());
		PlayerIdentifier player = CreatePlayers.Instance.playersList[0].GetComponent<PlayerIdentifier>();
		int[] avatar = (int[])player.avt.Clone();

		if (touch)
		{
			// the debug panel's force-touch: the game reloads and its players take swipes
			CHEATER.Instance.ToggleForceTouch();
			TestGame.Frames(120);
			player = CreatePlayers.Instance.playersList[0].GetComponent<PlayerIdentifier>();
			Assert.True(SwipeTip());
			Camera cam = ScenesManager.Instance.GameCamera.GetComponent<Camera>();
			Vector3 lane = cam.WorldToScreenPoint(player.transform.position + new Vector3(-3f, 0f, 0f));
			TestGame.Type(host, $"swipe {lane.x:0} {lane.y:0} 0 120", "frames 10");
		}
		else
			TestGame.Type(host, "axis p1_action 1", "frames 2", "axis p1_action 0", "frames 10");

		Assert.NotEqual(avatar, player.avt);
		Assert.Equal(!touch, SwipeTip());
		Assert.Equal(touch ? 1 : 0, OptionsManager.swipeTutorialShown);
		Assert.False(PlayerPrefsX.GetBool("Swiping", false));
	}

	/// <summary>The third counted swipe was the last: the tip no longer comes and is saved as done.</summary>
	[Fact]
	public void AfterThreeCountedSwipesTheTipIsDoneForGood()
	{
		Boot($"i\tJumping\t1\ni\tJumpHigher\t1\ni\tVehicles\t1\ni\t{OptionsManager.swipeTutorialShownPrefsKey}\t3\ns\tcurrentAvailabilityCATS\t1,1,1,0\n");
		TestGame.Frames(300);

		Assert.False(SwipeTip());
		Assert.Empty(Persistence.commentsQueue);
		Assert.True(PlayerPrefsX.GetBool("Swiping", false));
	}

	/// <summary>An Undead player (a cooldown skill) in a casual run gets the power training: tutorial weather,
	/// no statistics, slow motion on the first use and, with two cards, success after the second use.</summary>
	[Fact]
	public void TheSkillTrainingRunsInACasualRunWithAnUndeadAndIsSavedWhenPassed()
	{
		HostCommands host = Boot("i\tJumping\t1\n" + TestGame.NoTutorials
			+ "s\tcurrentAvailabilityTOWNFOLKS\t0,0,0,0\ns\tcurrentAvailabilityUNDEAD\t1,1,0,0\n");
		TestGame.Type(host, "key Space", "frames 1", "keyup Space", "frames 60");
		CHEATER.Instance.ToggleAutopilot();
		try
		{
			PlayerIdentifier player = CreatePlayers.Instance.playersList[0];
			Assert.Equal(EnvironmentManager.Type.tutorial, EnvironmentManager.Instance.currentEnvironment);
			Assert.True(Control.tutorialRun);
			Assert.Equal(Text("powerTutorial_onBoarding_briefingA"), Bubble());

			player.Smashed(System.Array.Find(Object.FindObjectsOfType<People>(), p => p.gameObject.activeInHierarchy));
			TestGame.Frames(5);
			Assert.Equal(0.1f, Time.timeScale);
			Assert.Equal(Text("powerTutorial_onBoarding_powerUsed"), Bubble());

			// two undead owned: the power charges for two waves, then asks for the next use (waves ended at once)
			EndWaves(3);
			Assert.Equal("Just 1 more time!", Bubble());
			// the second use (no passengers ride the later waves to smash)
			StatisticsManager.ClassActionTriggered(player.avt, 0);
			TestGame.Frames(1);
			// after this wave "You mastered the power!", after the next the training ends
			EndWaves(2);

			Assert.True(PlayerPrefsX.GetBool("onboarding.skillTutorial", false));
			Assert.False(Control.tutorialRun);
			Assert.NotEqual(EnvironmentManager.Type.tutorial, EnvironmentManager.Instance.currentEnvironment);
			Assert.Equal(0, StatisticsManager.statsObject.classActions[(int)MaterialProvider.AVATARGROUPS.UNDEAD]);
		}
		finally
		{
			Persistence.AUTOPILOT = false;
		}
	}

	/// <summary>Ends the current wave at once, n times (the debug skip of Control).</summary>
	static void EndWaves(int n)
	{
		for (int i = 0; i < n; i++)
		{
			Control.Instance.ForceEndWave();
			TestGame.Frames(10);
		}
	}
}
