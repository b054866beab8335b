/*
 * Checks the revenge shots of dead players through the SuperTrolling component on each player.
 * After a death the shot charges, and a tap on that player's action axis fires a shell or a bomb.
 * Kills caused by the shot are counted in the statistics. The cup modes give the dead a shot,
 * while the highscore run does not. In basketball everyone dies at the start and scores balls
 * through the hoop, and the game ends only on a unique top score.
 */
using UnityEngine;
using Xunit;

/// <summary>Revenge, where dead players fire shells, bombs or (basketball) balls from behind their lanes.</summary>
public class RevengeTests
{
	/// <summary>
	/// Players are indexed from 0 in playersList.
	/// </summary>
	static SuperTrolling Troll(int player) => CreatePlayers.Instance.playersList[player].GetComponent<SuperTrolling>();

	/// <summary>
	/// Input axes are numbered from 1, so player 0 presses p1_action. The axis is held for two
	/// frames and then released, so one tap counts once.
	/// </summary>
	static void Tap(HostCommands host, int player) =>
		TestGame.Type(host, $"axis p{player + 1}_action 1", "frames 2", $"axis p{player + 1}_action 0");

	/// <summary>
	/// Shots in flight are active shells plus active bombs; basketball balls are not counted here.
	/// </summary>
	static int Shots()
	{
		int n = 0;
		foreach (TrollShell s in Object.FindObjectsOfType<TrollShell>())
			if (s.gameObject.activeInHierarchy) n++;
		foreach (TrollBomb b in Object.FindObjectsOfType<TrollBomb>())
			if (b.gameObject.activeInHierarchy) n++;
		return n;
	}

	/// <summary>Starts the mode; player 1 jumps the first wave, player 2 dies under it.</summary>
	static HostCommands SecondPlayerDead(Persistence.ScoreType mode)
	{
		HostCommands host = ModeTests.BootToStart();
		ModeTests.ChooseMode(host, mode);
		TestGame.Type(host, "key Space", "frames 1", "keyup Space");
		// Waits up to 300 frames for the first wave to come near, then player 1 jumps; player 2
		// never acts and dies.
		for (int i = 0; i < 300 && !ModeTests.WaveNear(); i++)
			TestGame.Frames(1);
		Tap(host, 0);
		TestGame.Frames(20);
		Assert.Equal(new[] { 1, -1 }, Control.Instance.playersInGame[..2]);
		return host;
	}

	[Fact]
	public void ADeadPlayersChargedShotHitsTheNextWaveAndItsKillIsCounted()
	{
		HostCommands host = SecondPlayerDead(Persistence.ScoreType.wavesCupSingle);
		// Too early: the shot charges for 1.5 s after the death.
		Tap(host, 1);
		Assert.Equal(0, Shots());
		// 90 frames cover the 1.5 s charge at 60 frames a second.
		TestGame.Frames(90);
		Assert.True(Troll(1).shotFree);
		// The loaded shot is either a bomb or a shell, so exactly one of the two is active.
		bool bomb = Troll(1).bomb.activeSelf;
		Assert.NotEqual(bomb, Troll(1).shell.activeSelf);

		Tap(host, 1);
		Assert.Equal(1, Shots());
		Assert.False(Troll(1).shotFree);
		// The next wave runs into the shot and, thrown about, kills player 1.
		for (int i = 0; i < 400 && Control.Instance.currentPlayers > 0; i++)
			TestGame.Frames(1);
		// The kill is credited by shot type: a bomb's to totalBombKills, a shell's to
		// totalRampKills.
		Assert.Equal(bomb ? 1 : 0, StatisticsManager.statsObject.totalBombKills);
		Assert.Equal(bomb ? 0 : 1, StatisticsManager.statsObject.totalRampKills);
	}

	/// <summary>
	/// The highscore run gives no shot; both team cups give one.
	/// </summary>
	[Theory]
	[InlineData(Persistence.ScoreType.highscoreRun, 0)]
	[InlineData(Persistence.ScoreType.coinCupTeam, 1)]
	[InlineData(Persistence.ScoreType.wavesCupTeam, 1)]
	public void OnlyTheCupModesGiveTheDeadAShot(Persistence.ScoreType mode, int shots)
	{
		HostCommands host = SecondPlayerDead(mode);
		TestGame.Frames(90);
		Tap(host, 1);
		Assert.Equal(shots, Shots());
	}

	/// <summary>Basketball: no waves; every player is killed 0.6 s after the start and shoots balls at the hoop for 30 s.</summary>
	static HostCommands StartBasketball()
	{
		HostCommands host = ModeTests.BootToStart();
		ModeTests.ChooseMode(host, Persistence.ScoreType.basketball);
		Assert.True(HoopGame.Instance.hoop.activeSelf);
		TestGame.Type(host, "key Space", "frames 1", "keyup Space", "frames 60");
		Assert.Equal(0, Control.Instance.currentPlayers);
		return host;
	}

	/// <summary>
	/// Fires the given number of shots, before each one waiting up to 200 frames for the shot to be
	/// free again.
	/// </summary>
	static void Shoot(HostCommands host, int player, int times)
	{
		for (int i = 0; i < times; i++)
		{
			for (int f = 0; f < 200 && !Troll(player).shotFree; f++)
				TestGame.Frames(1);
			Tap(host, player);
		}
	}

	[Fact]
	public void ABallThroughTheHoopScoresOnceForItsShooter()
	{
		HostCommands host = StartBasketball();
		Assert.True(Troll(1).ball.activeSelf);
		Shoot(host, 1, 1);
		TestGame.Frames(60);

		// Player 2's single ball scores once, both in PLAYERSCORE and on its cup score label. The
		// score is still 1 after 60 more frames, so the ball did not count twice.
		Assert.Equal(new[] { 0, 1 }, Persistence.PLAYERSCORE[..2]);
		Assert.Equal("1", GameObject.Find("GUI_cupScores/Score1").GetComponent<TMPro.TextMeshProUGUI>().text);
		TestGame.Frames(60);
		Assert.Equal(new[] { 0, 1 }, Persistence.PLAYERSCORE[..2]);
	}

	/// <summary>
	/// Rows give player 1's shots, player 2's shots, and whether the game ends. 2 to 1 and 0 to 1
	/// each have one leader and end; 1 to 1 is a tie, so play goes on.
	/// </summary>
	[Theory]
	[InlineData(2, 1, true)]
	[InlineData(0, 1, true)]
	[InlineData(1, 1, false)]
	public void AtTheEndOfTheThirtySecondsOnlyAUniqueTopScoreEndsTheGame(int first, int second, bool ends)
	{
		HostCommands host = StartBasketball();
		Shoot(host, 0, first);
		Shoot(host, 1, second);
		// 30 s at 60 frames a second.
		TestGame.Frames(30 * 60);

		Assert.Equal(new[] { first, second }, Persistence.PLAYERSCORE[..2]);
		Assert.Equal(ends ? Control.State.gameover : Control.State.gameplay, Control.Instance.mode);
		if (ends)
			Assert.Equal("GAME OVER", GameObject.Find("EndMessages/Panel/Title").GetComponent<TMPro.TextMeshProUGUI>().text);
	}
}
