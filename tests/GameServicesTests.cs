using UnityEngine;
using Xunit;

/// <summary>
/// Job: leaderboards and achievements through the game-services stand-in. A start connects
/// by itself; the start screen's buttons connect first when not connected; scores and achievements
/// count only once connected.
/// </summary>
public class GameServicesTests
{
	static UM_GameServiceManager Services => UM_GameServiceManager.Instance;

	/// <summary>More than three automatic connects saved: a start no longer tries by itself.</summary>
	const string AttemptsUsedUp = "i\toptions.googlePlayServicesInit\t4\n";

	[Fact]
	public void AStartConnectsByItself()
	{
		ScreensTests.BootToStartScreen(TestGame.NoTutorials);
		Assert.Equal(UM_ConnectionState.CONNECTED, Services.ConnectionSate);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void TheLeaderboardButtonConnectsFirstAndOnlyThenTheRecordGoesToTheBoards(bool openBoardFirst)
	{
		HostCommands host = ScreensTests.BootToStartScreen(TestGame.NoTutorials + AttemptsUsedUp);
		Assert.NotEqual(UM_ConnectionState.CONNECTED, Services.ConnectionSate);
		if (openBoardFirst)
			TestGame.Type(host, "click LeaderboardButton", "frames 2");
		Assert.Equal(openBoardFirst, Services.ConnectionSate == UM_ConnectionState.CONNECTED);

		ServicesRun.Start(host);
		ServicesRun.UntilGameOver(3);

		Assert.Equal(openBoardFirst ? 4 : 0, Services.Scores.Count);
		if (openBoardFirst)
			Assert.Equal(3, Services.Scores[UM_SocialManager.leaderboardName]);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void APachinkoMultiplierWinUnlocksItsAchievementWhenConnected(bool connect)
	{
		HostCommands host = ScreensTests.BootToStartScreen(AttemptsUsedUp);
		if (connect)
			TestGame.Type(host, "click AchievementsButton", "frames 2");

		ServicesRun.PachinkoCartWin(host);

		Assert.Equal(connect, Services.Achievements.TryGetValue("achievement_multiplier_coinchinko_tier1", out float progress) && progress == 100f);
	}
}

/// <summary>Steps shared by the services tests: a run to game over and a pachinko win.</summary>
public static class ServicesRun
{

	/// <summary>Start screen past the first-play tutorial, then Space starts a run.</summary>
	public static HostCommands Start(HostCommands host)
	{
		TestGame.Type(host, "key Space", "frames 2", "keyup Space");
		return host;
	}

	/// <summary>Steps until the continue offer, sets the waves the run would have passed, then until game over.</summary>
	public static void UntilGameOver(int waves = 0)
	{
		for (int i = 0; i < 600 && !Control.Instance.isWaitingContinue; i++)
			TestGame.Frames(5);
		Control.Instance.wavesBeaten = waves;
		for (int i = 0; i < 600 && Control.Instance.mode != Control.State.gameover; i++)
			TestGame.Frames(10);
		Assert.Equal(Control.State.gameover, Control.Instance.mode);
	}

	/// <summary>From the start screen: pachinko, the intro skipped, the coin dropped straight into the first cart.</summary>
	public static void PachinkoCartWin(HostCommands host)
	{
		TestGame.Type(host, "click PachinkoButton", "frames 60", "click SkipIntroArea", "click PachinkoDropButton");
		Rigidbody coin = DropPachinkoCoin.Instance.coinRB;
		coin.transform.position = GameObject.Find("Cart0/cartCollider").transform.position + Vector3.up;
		coin.velocity = Vector3.zero;
		for (int i = 0; i < 900 && GUIPachinko.Instance.pachinkoState != GUIPachinko.State.result; i++)
			TestGame.Frames(1);
		Assert.True(GUIPachinko.Instance.multiplier > 1);
	}
}
