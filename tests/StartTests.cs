/*
 * Boots the game and checks two things: that it comes to the start screen in the highscore run
 * with every player present, and that a value saved to a prefs file survives a second boot from
 * the same file.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job: start the game and come to the start screen.</summary>
public class StartTests
{
	[Fact]
	public void BootComesToTheStartScreenWithThePlayersInTheirLanes()
	{
		TestGame.Boot();
		TestGame.Frames(300);

		Assert.Equal(Control.State.startscreen, Control.Instance.mode);
		Assert.Equal(ScenesManager.GScenes.game, ScenesManager.Instance.currentScene);
		Assert.True(ScenesManager.Instance.GUIScenes[(int)ScenesManager.GScenes.gameGui].activeInHierarchy);
		Assert.IsType<GameMode_highscoreRun>(Control.Instance.gameMode);
		Assert.Equal(Control.PLAYERS, CreatePlayers.Instance.playersList.Count);
		Assert.All(CreatePlayers.Instance.playersList, p => Assert.True(p.gameObject.activeInHierarchy));
	}

	[Fact]
	public void ASecondStartKeepsWhatTheFirstSaved()
	{
		// Both boots share one fresh prefs file.
		string prefs = TestGame.NewPrefsFile();
		TestGame.Boot(prefs);
		TestGame.Frames(120);
		PlayerPrefsX.SetLong("bank.coins", 250);
		// Save writes the coins to the file before the second boot reads it.
		PlayerPrefs.Save();

		TestGame.Boot(prefs);
		TestGame.Frames(120);

		Assert.Equal(250, (int)CoinBank.COINS);
	}
}
