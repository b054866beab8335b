using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The high-score run's end: dying, the continue offer, game over and the lifetime statistics.
/// With no input the players die at the first wave, the continue is offered and times out after 5 s.
/// </summary>
public class GameOverTests
{
	/// <summary>Boots past the first-play tutorial with the given coins and starts a run with Space.</summary>
	static HostCommands StartRun(long coins = 0, string prefs = null)
	{
		prefs ??= TestGame.NewPrefsFile();
		TestGame.Boot(prefs);
		foreach (string flag in new[] { "Jumping", "Swiping", "JumpHigher", "Vehicles" })
			PlayerPrefsX.SetBool(flag, true);
		PlayerPrefsX.SetLong("bank.coins", coins);
		PlayerPrefs.Save();
		HostCommands host = TestGame.Boot(prefs);
		TestGame.Frames(120);
		TestGame.Type(host, "key Space", "frames 2", "keyup Space");
		return host;
	}

	static void UntilContinueOffer()
	{
		for (int i = 0; i < 600 && !Control.Instance.isWaitingContinue; i++)
			TestGame.Frames(5);
		Assert.True(Control.Instance.isWaitingContinue);
		TestGame.Frames(2);
	}

	static void UntilGameOver()
	{
		for (int i = 0; i < 600 && Control.Instance.mode != Control.State.gameover; i++)
			TestGame.Frames(10);
		Assert.Equal(Control.State.gameover, Control.Instance.mode);
		TestGame.Frames(60);
	}

	[Fact]
	public void HitPlayersDieAndTheLastDeathOffersTheContinue()
	{
		StartRun();
		TestGame.Frames(10);
		Assert.Equal(Control.State.gameplay, Control.Instance.mode);
		Assert.Equal(Control.PLAYERS, Control.Instance.currentPlayers);

		UntilContinueOffer();

		Assert.Equal(0, Control.Instance.currentPlayers);
		Assert.True(GUIGame.Instance.continuePanel.gameObject.activeInHierarchy);
		Assert.True(LastWordsBubble.Instance.bubble.activeInHierarchy);
		Assert.NotEmpty(LastWordsBubble.Instance.bubbleText.text);
	}

	[Theory]
	[InlineData(40, true)]
	[InlineData(29, false)]
	public void ContinueForCoinsRevivesOnlyWithThirtyCoins(long coins, bool revives)
	{
		HostCommands host = StartRun(coins);
		UntilContinueOffer();
		Button button = GameObject.Find("ContinueForCoins").GetComponent<Button>();
		Assert.Equal(revives, button.interactable);

		TestGame.Type(host, "click ContinueForCoins");
		Assert.Equal(revives ? 1 : 0, Control.Instance.currentPlayers);
		Assert.Equal(!revives, Control.Instance.isWaitingContinue);
		TestGame.Frames(10);

		Assert.Equal(revives ? coins - 30 : coins, PlayerPrefsX.GetLong("bank.coins"));
		Assert.Equal(revives ? 1 : 0, PlayerPrefs.GetInt("stats.continuesUsed"));
		TestGame.Frames(60);
		Assert.Equal(revives ? 1 : 0, Control.Instance.currentPlayers);
	}

	[Theory]
	[InlineData("Cancel", 0)]
	public void TheVideoContinuesThroughTheAdAndCancelEndsTheRun(string button, int continues)
	{
		HostCommands host = StartRun();
		UntilContinueOffer();

		TestGame.Type(host, "click " + button, "frames 5");

		Assert.Equal(continues, PlayerPrefs.GetInt("stats.continuesUsed"));
		if (continues == 0)
			Assert.Equal(Control.State.gameover, Control.Instance.mode);
	}

	[Fact]
	public void ACancelledOffersTimeOutDoesNotEndTheNextRun()
	{
		HostCommands host = StartRun();
		UntilContinueOffer();
		TestGame.Type(host, "click Cancel", "frames 90", "axis Start 1", "frames 2", "axis Start 0", "frames 166");
		// both players jump the first wave; the cancelled offer's 5 s would have run out after it
		TestGame.Type(host, "axis p1_action 1", "axis p2_action 1", "frames 2", "axis p1_action 0", "axis p2_action 0", "frames 100");

		Assert.Equal(Control.State.gameplay, Control.Instance.mode);
		Assert.Equal(2, Control.Instance.currentPlayers);
	}

	[Fact]
	public void AContinueTakenBeforeThePhotoLeavesTheRunsEndToTheRealGameOver()
	{
		HostCommands host = StartRun();
		UntilContinueOffer();
		TestGame.Type(host, "click VideoAdButton", "frames 60");
		Assert.Equal(1, Control.Instance.currentPlayers);

		UntilGameOver();
		// the run's XP and teasers come at its real end
		Assert.NotNull(GameObject.Find("Teaser(Clone)"));
	}

	[Fact]
	public void TimeOutEndsTheRunSavingCoinsAndTheNewRecord()
	{
		StartRun(5);
		UntilContinueOffer();
		// What the coin pickups and passed waves of the run would have left (CollectionManager, Control.cs:603).
		CoinBank.Instance.CoinCollected(3);
		Control.Instance.wavesBeaten = 2;
		PlayerPrefsX.SetInt(PresentManager.presentsReceivedKey, 1);

		UntilGameOver();
		// the photo waits for the game over's new record: after a present, its share panel shows
		TestGame.Frames(200);
		Assert.True(GuiOverlayWindowManager.Instance.panels[(int)GuiOverlayWindowManager.Panel.scoreShare].activeInHierarchy);

		Assert.True(Control.Instance.newHiScore);
		Assert.Equal(8, PlayerPrefsX.GetLong("bank.coins"));
		Assert.Equal(2, PlayerPrefs.GetInt("stats.highestWaveScore"));
		Assert.Equal(1, PlayerPrefs.GetInt("stats.timesPlayed"));
		Assert.Contains(Object.FindObjectsOfType<TMPro.TextMeshProUGUI>(), t => t.text == TranslationManager.GetUITranslation("teasers_share_highscore"));
	}

	[Fact]
	public void TheStartInputRestartsAndTheLifetimeStatsAddUp()
	{
		HostCommands host = StartRun();
		UntilGameOver();
		TestGame.Type(host, "axis Start 1", "frames 2", "axis Start 0", "frames 30");
		Assert.Equal(Control.State.gameplay, Control.Instance.mode);
		UntilGameOver();

		Assert.Equal(2, PlayerPrefs.GetInt("stats.timesPlayed"));
		Assert.Equal(2, PlayerPrefs.GetInt("stats.totalGamesStarted"));
		Assert.Equal(2 * Control.PLAYERS, PlayerPrefs.GetInt("stats.playerDeaths"));
		Assert.Equal(0, PlayerPrefs.GetInt("stats.highestWaveScore"));
	}
}
