/*
 * Drives the mode menu and the cup modes through typed host commands, then checks Control,
 * Persistence and on-screen text. BootToStart, ChooseMode and PlayRound are shared helpers, also
 * used by ModeCupEndTests. Most round tests first seed Persistence scores just below a target, so
 * that a single played round decides the outcome. Which players jump in that round sets who
 * survives it.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>The mode menu and player count, and the cup modes.</summary>
public class ModeTests
{
	/// <summary>The start screen past the first-play tutorial, with the given prefs lines (owned cards...).</summary>
	public static HostCommands BootToStart(string prefsLines = "") =>
		ScreensTests.BootToStartScreen(TestGame.NoTutorials + prefsLines);

	/// <summary>Picks the mode in the mode menu by stepping forward from the high-score run, and leaves the menu.</summary>
	public static void ChooseMode(HostCommands host, Persistence.ScoreType mode)
	{
		TestGame.Type(host, "click ModeMenuButton", "frames 5");
		// One forward click per enum step. This assumes the menu opens on highscoreRun and that
		// the ScoreType numbers follow the menu's forward order. For example, basketball is
		// reached after six clicks in the order checked below.
		for (int i = 0; i < (int)mode; i++)
			TestGame.Type(host, "click ModeForward");
		TestGame.Type(host, "click ModeDone", "frames 10");
	}

	/// <summary>
	/// Steps until a round is being played, then the given players jump when the next wave (coming
	/// along x towards the lanes at x 0) is 8.5 away, and steps on until it is past.
	/// </summary>
	public static void PlayRound(HostCommands host, params int[] jumpers)
	{
		// Steps one frame at a time, at most 1000 times, until play is running and a wave is
		// close. The assert after the loop catches the case where the cap ended it.
		for (int i = 0; i < 1000 && !(Control.Instance.mode == Control.State.gameplay && WaveNear()); i++)
			TestGame.Frames(1);
		Assert.Equal(Control.State.gameplay, Control.Instance.mode);
		// Players are counted from 0 here, while the input axes are named from p1.
		foreach (int p in jumpers)
			TestGame.Type(host, $"axis p{p + 1}_action 1");
		// The jump input is held for two frames and then released.
		TestGame.Frames(2);
		foreach (int p in jumpers)
			TestGame.Type(host, $"axis p{p + 1}_action 0");
		// 120 frames give the wave time to pass the lanes and the game time to score the round.
		TestGame.Frames(120);
	}

	public static bool WaveNear()
	{
		// Inactive wave objects are skipped. Only a wave whose x lies between −8.5 and 0 counts as
		// near.
		foreach (WaveMovement wave in Object.FindObjectsOfType<WaveMovement>())
			if (wave.gameObject.activeInHierarchy && wave.transform.position.x > -8.5f && wave.transform.position.x < 0f)
				return true;
		return false;
	}

	/// <summary>
	/// Starts the round by pressing Space for one frame.
	/// </summary>
	static void Start(HostCommands host) => TestGame.Type(host, "key Space", "frames 1", "keyup Space");

	static string Text(string path) => GameObject.Find(path).GetComponent<TextMeshProUGUI>().text;

	static string EndTitle => Text("EndMessages/Panel/Title");

	[Fact]
	public void TheModeMenuStepsThroughTheEightModesAndBack()
	{
		HostCommands host = BootToStart();
		TestGame.Type(host, "click ModeMenuButton", "frames 5");
		Assert.Equal(Control.State.modeSelection, Control.Instance.mode);

		var seen = new List<string>();
		// Eight forward clicks pass through every mode once and end back on highscoreRun. Each
		// step checks that the game mode class is named "GameMode_" plus the mode, that the
		// headline starts with it, and that the mode's scene is shown.
		for (int i = 0; i < 8; i++)
		{
			TestGame.Type(host, "click ModeForward");
			Persistence.ScoreType mode = Persistence.Instance.scoreMode;
			Assert.Equal("GameMode_" + mode, Control.Instance.gameMode.GetType().Name);
			Assert.StartsWith(Control.Instance.gameMode.modeHeadline + "<br>", GUIModeMenuManager.Instance.modeHeadline.text);
			Assert.True(GUIModeMenuManager.Instance.modeScenes[(int)mode].activeSelf);
			seen.Add(mode.ToString());
		}
		Assert.Equal(new[] { "wavesCupSingle", "cupSingle", "wavesCupTeam", "coinCupTeam", "peopleSnatchTeam", "basketball", "wavesCupTeamFaith", "highscoreRun" }, seen);
		Assert.Equal("EVERYONE VS EVERYONE", GUIModeMenuManager.Instance.teamModeType.text);

		// One step back from highscoreRun gives wavesCupTeamFaith, the mode just before it.
		TestGame.Type(host, "click ModeBackward");
		Assert.Equal(Persistence.ScoreType.wavesCupTeamFaith, Persistence.Instance.scoreMode);
		Assert.Equal("TEAM VS TEAM", GUIModeMenuManager.Instance.teamModeType.text);
		TestGame.Type(host, "click ModeDone", "frames 5");
		Assert.Equal(Control.State.startscreen, Control.Instance.mode);
		Assert.IsType<GameMode_wavesCupTeamFaith>(Control.Instance.gameMode);
	}

	[Fact]
	public void TheHoopsHeadlineNamesNoTargetForItsTimedRound()
	{
		HostCommands host = BootToStart();
		ChooseMode(host, Persistence.ScoreType.basketball);
		// The menu is opened again only to read the headline of the chosen mode.
		TestGame.Type(host, "click ModeMenuButton", "frames 5");

		Assert.EndsWith(">Most hoops before the time runs out wins.", GUIModeMenuManager.Instance.modeHeadline.text);
	}

	/// <summary>
	/// With no extra cards four players are refused. Two cat cards allow four players. Three single
	/// cat cards are not enough for eight. Two copies of every cat allow both eight and two
	/// players.
	/// </summary>
	[Theory]
	[InlineData("", 4, false)]
	[InlineData("s\tcurrentAvailabilityCATS\t1,1,0,0\n", 4, true)]
	[InlineData("s\tcurrentAvailabilityCATS\t1,1,1,0\n", 8, false)]
	[InlineData("s\tcurrentAvailabilityCATS\t2,2,2,2\n", 8, true)]
	[InlineData("s\tcurrentAvailabilityCATS\t2,2,2,2\n", 2, true)]
	public void APlayerButtonSetsThePlayerCountOnlyWithEnoughCharacters(string cards, int players, bool allowed)
	{
		HostCommands host = BootToStart(cards);
		int before = Control.PLAYERS;
		TestGame.Type(host, "click ModeMenuButton", "frames 5");
		Assert.Equal(allowed, GameObject.Find("Players" + players).GetComponent<UnityEngine.UI.Button>().interactable);
		TestGame.Type(host, "click Players" + players, "frames 30");

		// A refused click changes nothing: the player count, the saved last choice and the spawned
		// player list all keep the old number.
		int expected = allowed ? players : before;
		Assert.Equal(expected, Control.PLAYERS);
		Assert.Equal(expected, Persistence.LASTELECTEDPLAYERNUMBER);
		Assert.Equal(expected, CreatePlayers.Instance.playersList.Count);
	}

	/// <summary>
	/// The target grows by 15 per player: 2 × 15 = 30 and 4 × 15 = 60. Eight players give 90, which
	/// is 6 × 15, not 120.
	/// </summary>
	[Theory]
	[InlineData("Players2", 30)]
	[InlineData("Players4", 60)]
	[InlineData("Players8", 90)]
	public void TheTeamWaveTargetCountsEightPlayersAsSix(string button, int target)
	{
		// Two copies of each cat card, so that the eight-player button is allowed.
		HostCommands host = BootToStart("s\tcurrentAvailabilityCATS\t2,2,2,2\n");
		ChooseMode(host, Persistence.ScoreType.wavesCupTeam);
		TestGame.Type(host, "click ModeMenuButton", "frames 5", "click " + button, "frames 5");

		Assert.Equal(target, Control.Instance.gameMode.scoreTarget);
		Assert.Contains(target.ToString(), GUIModeMenuManager.Instance.modeHeadline.text);
	}

	[Fact]
	public void ThePointCupGivesTheLastSurvivorAPointAndKeepsItOverTheReload()
	{
		HostCommands host = BootToStart();
		ChooseMode(host, Persistence.ScoreType.cupSingle);
		Start(host);
		// Only player 0 jumps, so player 0 is the last survivor and scores the point.
		PlayRound(host, 0);

		// The range [..2] copies the first two scores into a new array to compare.
		Assert.Equal(new[] { 1, 0 }, Persistence.PLAYERSCORE[..2]);
		Assert.Equal(0, Control.Instance.roundWinner);
		Assert.Equal("ROUND OVER", EndTitle);
		Assert.Equal("1", Text("GUI_cupScores/Score0"));

		// The countdown reloads the game scene and the next round starts by itself, the score kept.
		for (int i = 0; i < 600 && Control.Instance.mode != Control.State.startscreen; i++)
			TestGame.Frames(1);
		for (int i = 0; i < 600 && Control.Instance.mode != Control.State.gameplay; i++)
			TestGame.Frames(1);
		Assert.Equal(Control.State.gameplay, Control.Instance.mode);
		Assert.Equal(2, Control.Instance.currentPlayers);
		Assert.Equal(new[] { 1, 0 }, Persistence.PLAYERSCORE[..2]);
	}

	[Fact]
	public void ThePointCupEndsWithTheWinnerShownWhenTheSurvivorReachesFive()
	{
		HostCommands host = BootToStart();
		ChooseMode(host, Persistence.ScoreType.cupSingle);
		Start(host);
		// Player 2 is set to 4 after the start, so one more point makes 5. The winner index 1 is
		// shown as "PLAYER 2".
		Persistence.PLAYERSCORE[1] = 4;
		PlayRound(host, 1);

		Assert.Equal(new[] { 0, 5 }, Persistence.PLAYERSCORE[..2]);
		Assert.Equal(Persistence.StatusType.gameOver, Persistence.roundEndStatus);
		Assert.Equal(1, Control.Instance.gameWinner);
		Assert.Equal("GAME OVER", EndTitle);
		Assert.Equal("PLAYER 2 WINS!", Text("EndMessages/Panel/Description"));
	}

	/// <summary>
	/// Both teams start at 29, one below the two-player target of 30. A team that jumps alone
	/// reaches 30 and wins. When both jump, both reach 30, no winner is set (−1), and play goes on.
	/// </summary>
	[Theory]
	[InlineData(new[] { 0 }, 30, 29, 0)]
	[InlineData(new[] { 1 }, 29, 30, 1)]
	[InlineData(new[] { 0, 1 }, 30, 30, -1)]
	public void TheTeamWaveCupIsWonAtTheTargetOnlyWhenAhead(int[] jumpers, int left, int right, int winner)
	{
		HostCommands host = BootToStart();
		ChooseMode(host, Persistence.ScoreType.wavesCupTeam);
		Start(host);
		Persistence.TEAMSCORE = new[] { 29, 29 };
		PlayRound(host, jumpers);

		Assert.Equal(new[] { left, right }, Persistence.TEAMSCORE);
		Assert.Equal(winner, Control.Instance.gameWinner);
		Assert.Equal(winner >= 0, Persistence.roundEndStatus == Persistence.StatusType.gameOver);
		if (winner >= 0)
			Assert.Equal("TEAM " + (winner == 0 ? "LEFT" : "RIGHT") + " WINS!", Text("EndMessages/Panel/Description"));
		else
			Assert.Equal(Control.State.gameplay, Control.Instance.mode);
	}

	[Fact]
	public void ATeamWaveRoundGoesToTheTeamThatSurvivedTheLastWave()
	{
		HostCommands host = BootToStart();
		ChooseMode(host, Persistence.ScoreType.wavesCupTeam);
		Start(host);
		// Player index 1 plays for the right team, so its jump gives the right team the point.
		PlayRound(host, 1);
		Assert.Equal(new[] { 0, 1 }, Persistence.TEAMSCORE);

		// Steps ten frames at a time, at most 100 times, until the round ends.
		for (int i = 0; i < 100 && Control.Instance.mode == Control.State.gameplay; i++)
			TestGame.Frames(10);
		Assert.Equal(1, Control.Instance.roundWinner);
		Assert.Equal("ROUND OVER", EndTitle);
		Assert.Equal(Persistence.StatusType.roundOver, Persistence.roundEndStatus);
		Assert.Equal("1", Text("GUI_TeamScores/Scores/Right"));
	}

	[Theory]
	[InlineData(new[] { 0 }, 50, 49, true)]
	[InlineData(new[] { 0, 1 }, 50, 50, false)]
	public void TheWaveDuelIsWonByOnePlayerAloneAtTheTargetATieRaisesIt(int[] jumpers, int first, int second, bool won)
	{
		HostCommands host = BootToStart();
		ChooseMode(host, Persistence.ScoreType.wavesCupSingle);
		Start(host);
		// Both players are set to 49, one below 50. One jumper alone reaches 50 and ends the game.
		// With both jumping, both reach 50 and play goes on.
		Persistence.PLAYERSCORE[0] = Persistence.PLAYERSCORE[1] = 49;
		PlayRound(host, jumpers);

		Assert.Equal(new[] { first, second }, Persistence.PLAYERSCORE[..2]);
		Assert.Equal(won ? Control.State.gameover : Control.State.gameplay, Control.Instance.mode);
		Assert.Equal(won, Persistence.roundEndStatus == Persistence.StatusType.gameOver);
		if (won)
			Assert.Equal("PLAYER 1 WINS!", Text("EndMessages/Panel/Description"));
	}

	[Fact]
	public void TheFaithCupSpawnsEveryoneAsTheFaithClassAndLocksCharacterChange()
	{
		HostCommands host = BootToStart("s\tcurrentAvailabilityCATS\t1,1,0,0\n");
		// Chooses four players, then steps back once from highscoreRun to the faith cup, with 30
		// frames for the players to respawn.
		TestGame.Type(host, "click ModeMenuButton", "frames 5", "click Players4", "click ModeBackward", "frames 30");

		Assert.Equal(4, CreatePlayers.Instance.playersList.Count);
		// Every slot is spawned from the FAITH class (10), with a variant drawn per team: 0-1 left, 2-3 right.
		for (int i = 0; i < 4; i++)
		{
			int[] avt = CreatePlayers.Instance.playersList[i].GetComponent<PlayerIdentifier>().avt;
			Assert.Equal(10, avt[0]);
			Assert.InRange(avt[1], i < 2 ? 0 : 2, i < 2 ? 1 : 3);
		}
		Assert.False(Control.Instance.gameMode.allowCharacterChange);
	}

	[Theory]
	[InlineData(5, 0, 0, "LEFT")]
	[InlineData(0, 5, 1, "RIGHT")]
	public void TheCoinCupCountsEachTeamsCoinsAndEndsWhenOneHasFifteen(int left, int right, int winner, string name)
	{
		HostCommands host = BootToStart();
		ChooseMode(host, Persistence.ScoreType.coinCupTeam);
		// An environment that forces slow waves: each brings its coin waves ahead of it.
		EnvironmentManager.Instance.currentEnviroSpawner.forceSlowSpawn = true;
		Start(host);
		// One team starts at 5, the other at 0.
		Persistence.TEAMSCORE = new[] { left, right };
		TestGame.Frames(160);

		// Both players run through the same coins until one team has the target; then coins stop counting.
		Assert.Equal(15, Persistence.TEAMSCORE[winner]);
		Assert.InRange(Persistence.TEAMSCORE[1 - winner], 9, 10);
		Assert.Equal(winner, Control.Instance.gameWinner);
		Assert.Equal(Persistence.StatusType.gameOver, Persistence.roundEndStatus);
		Assert.Equal("TEAM " + name + " WINS!", Text("EndMessages/Panel/Description"));
	}
}

/// <summary>The cup modes, continued: the passenger cup played to its end.</summary>
public class ModeCupEndTests
{
	static string Text(string path) => GameObject.Find(path).GetComponent<TextMeshProUGUI>().text;

	/// <summary>Every passenger of the bus prefab rides (an inspector value; about two in three otherwise) while the round is played.</summary>
	static void PlayRoundWithAllRiding(HostCommands host, params int[] jumpers)
	{
		// Passing true includes inactive riders, so every passenger of the prefab gets the raised
		// chance.
		People[] riders = Spawner.Instance.obstacles[0].GetComponentsInChildren<People>(true);
		float chance = riders[0].chanceOfAppearance;
		// The finally block puts the prefab's chance back even when PlayRound's assertion throws,
		// so later tests see the prefab as it was.
		try
		{
			foreach (People p in riders)
				p.chanceOfAppearance = 1f;
			// Starts the round with Space only after the chances are raised, so the first bus
			// already carries every rider.
			TestGame.Type(host, "key Space", "frames 1", "keyup Space");
			ModeTests.PlayRound(host, jumpers);
		}
		finally
		{
			foreach (People p in riders)
				p.chanceOfAppearance = chance;
		}
	}

	[Fact]
	public void APassengerRoundScoresEachTeamsPassengersAndEndsWhenAllAreDead()
	{
		HostCommands host = ModeTests.BootToStart();
		ModeTests.ChooseMode(host, Persistence.ScoreType.peopleSnatchTeam);
		// Only player index 1 jumps, which gives the right team its one passenger.
		PlayRoundWithAllRiding(host, 1);

		Assert.Equal(new[] { 0, 1 }, Persistence.TEAMSCORE);
		// Steps ten frames at a time, at most 100 times, until the round ends.
		for (int i = 0; i < 100 && Control.Instance.mode == Control.State.gameplay; i++)
			TestGame.Frames(10);
		Assert.Equal(Persistence.StatusType.roundOver, Persistence.roundEndStatus);
		Assert.Equal("ROUND OVER", Text("EndMessages/Panel/Title"));
		Assert.Equal("1", Text("GUI_TeamScores/Scores/Right"));
	}

	[Fact]
	public void ThePassengerCupEndsWhenATeamHasFivePassengers()
	{
		HostCommands host = ModeTests.BootToStart();
		ModeTests.ChooseMode(host, Persistence.ScoreType.peopleSnatchTeam);
		Assert.Equal(5, Control.Instance.gameMode.scoreTarget);
		// Both teams start one below the target of 5, so player 0's jump gives the left team its
		// fifth passenger.
		Persistence.TEAMSCORE = new[] { 4, 4 };
		PlayRoundWithAllRiding(host, 0);

		Assert.Equal(new[] { 5, 4 }, Persistence.TEAMSCORE);
		Assert.Equal(0, Control.Instance.gameWinner);
		Assert.Equal(Persistence.StatusType.gameOver, Persistence.roundEndStatus);
		Assert.Equal("GAME OVER", Text("EndMessages/Panel/Title"));
		Assert.Equal("TEAM LEFT WINS!", Text("EndMessages/Panel/Description"));
	}
}
