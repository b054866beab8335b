/*
 * Walks ScenesManager's screens through start-screen buttons, back buttons, Escape and direct
 * calls. After each step AssertOn checks the current scene, the history, that no transition is
 * running, and which GUI root is active. BootToStartScreen is the shared entry point other test
 * classes use to reach the start screen.
 */
using System.IO;
using UnityEngine;
using Xunit;
using G = ScenesManager.GScenes;

/// <summary>Job: move between the screens and back.</summary>
public class ScreensTests
{
	/// <summary>Boots with the first-play tutorial done (it hides the start screen's buttons) and comes to the start screen.</summary>
	public static HostCommands BootToStartScreen(string prefsLines = "")
	{
		// The Jumping pref comes first and any extra prefs lines are appended after it; the boot
		// then runs 300 frames.
		return TestGame.BootWith("i\tJumping\t1\n" + prefsLines, 300);
	}

	static ScenesManager Scenes => ScenesManager.Instance;

	/// <summary>
	/// The game scene shows its GUI through the gameGui root, so that root is checked in its place.
	/// gameGui must be active exactly when it is that root.
	/// </summary>
	static void AssertOn(G scene, params G[] history)
	{
		Assert.Equal(scene, Scenes.currentScene);
		Assert.Equal(history, Scenes.scenesHistory);
		Assert.False(TransitionManager.Instance.IsTransitioning());
		// For G.game the root is gameGui. For G.options it is options, and gameGui must then be
		// inactive.
		int root = scene == G.game ? (int)G.gameGui : (int)scene;
		Assert.True(Scenes.GUIScenes[root].activeInHierarchy);
		Assert.Equal(root == (int)G.gameGui, Scenes.GUIScenes[(int)G.gameGui].activeInHierarchy);
	}

	[Theory]
	[InlineData("StartToCollection", "CollectionBack", G.cardCollection, true)]
	[InlineData("PachinkoButton", "PachinkoBack", G.pachinko, false)]
	[InlineData("OptionsButton", "OptionsBackButton", G.options, false)]
	public void AStartScreenButtonLeadsToItsScreenAndBackOrEscapeReturns(string entry, string back, G scene, bool kept)
	{
		HostCommands host = BootToStartScreen();
		AssertOn(G.game, G.game);

		// The 60 frames let the transition finish before AssertOn requires it to be over.
		TestGame.Type(host, "click " + entry, "frames 60");
		// Pachinko and options are never kept in the history.
		AssertOn(scene, kept ? new[] { G.game, scene } : new[] { G.game });

		TestGame.Type(host, "click " + back, "frames 60");
		AssertOn(G.game, G.game);

		// Escape on the entered screen returns to the game just as its back button does.
		TestGame.Type(host, "click " + entry, "frames 60", "key Escape", "frames 1", "keyup Escape", "frames 60");
		AssertOn(G.game, G.game);
		Assert.Equal(Control.State.startscreen, Control.Instance.mode);
	}

	[Fact]
	public void BackSkipsTheScreensThatAreNotKeptAndReturnsAlongTheHistory()
	{
		HostCommands host = BootToStartScreen();
		TestGame.Type(host, "click StartToCollection", "frames 60");
		// Pachinko and options are entered by direct calls, and only the collection joins the
		// history.
		Scenes.ToPachinko();
		TestGame.Frames(60);
		Scenes.ToOptions();
		TestGame.Frames(60);
		AssertOn(G.options, G.game, G.cardCollection);

		// Back from options skips pachinko, which was never kept, and lands on the collection.
		TestGame.Type(host, "click OptionsBackButton", "frames 60");
		AssertOn(G.cardCollection, G.game);
		TestGame.Type(host, "click CollectionBack", "frames 60");
		AssertOn(G.game, G.game);
	}

	[Fact]
	public void ClicksWhileAScreenChangeRunsAreIgnored()
	{
		HostCommands host = BootToStartScreen();
		// The first click starts a transition. The second OptionsButton click and the collection
		// click land while it runs and are dropped.
		TestGame.Type(host, "click OptionsButton", "click OptionsButton", "click StartToCollection", "frames 60");
		AssertOn(G.options, G.game);

		TestGame.Type(host, "click OptionsBackButton", "key Escape", "frames 1", "keyup Escape", "frames 60");
		AssertOn(G.game, G.game);
	}

	[Fact]
	public void HomeReloadsTheGameSceneAndComesBackToTheStartScreen()
	{
		HostCommands host = BootToStartScreen();
		Control before = Control.Instance;
		// The 300 frames leave time for the game scene to reload.
		TestGame.Type(host, "click OptionsButton", "frames 60", "click HomeButton", "frames 300");

		Assert.NotNull(Control.Instance);
		// The reload creates a new Control, so the instance differs from the one held before.
		Assert.NotSame(before, Control.Instance);
		Assert.Equal(Control.State.startscreen, Control.Instance.mode);
		AssertOn(G.game, G.game);
		Assert.Equal(Control.PLAYERS, CreatePlayers.Instance.playersList.Count);
	}
}
