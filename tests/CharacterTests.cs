using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Change and shuffle characters on the start screen, pick one from the collection.
/// Two town folks come with a fresh save; the prefs lines add cards of other classes.
/// </summary>
public class CharacterTests
{
	const int Cats = (int)MaterialProvider.AVATARGROUPS.CATS;

	/// <summary>Past the tutorials to the start screen, owning the town folks A and B and the given cats.</summary>
	public static HostCommands Boot(string cats, string moreLines = "")
	{
		// A new start has chosen no player count yet: the default follows the characters owned.
		return ScreensTests.BootToStartScreen(TestGame.NoTutorials
			+ (cats == null ? "" : "s\tcurrentAvailabilityCATS\t" + cats + "\n") + moreLines);
	}

	static int[][] Shown() => CreatePlayers.Instance.playersList.Select(p => new[] { p.avt[0], p.avt[1] }).ToArray();

	/// <summary>A press of the player's key; the new character hops, so this waits until it has landed.</summary>
	static void Press(HostCommands host, int player) =>
		TestGame.Type(host, $"axis p{player + 1}_action 1", "frames 2", $"axis p{player + 1}_action 0", "frames 60");

	static int[][] Owned() => CharacterClassData.Instance.UserAvatars.Select(a => new[] { a[0], a[1] }).ToArray();

	[Fact]
	public void APressOnTheStartScreenPutsTheOwnedCharacterNoOtherSlotShowsOnThatSlot()
	{
		// Five characters for four slots: one is always free.
		HostCommands host = Boot("1,1,1,0");
		Assert.Equal(4, Control.PLAYERS);
		int[][] before = Shown();
		int[] free = Owned().Single(a => !before.Any(b => b.SequenceEqual(a)));

		Press(host, 0);

		int[][] after = Shown();
		Assert.Equal(free, after[0]);
		Assert.Equal(before.Skip(1), after.Skip(1));
		Assert.Equal(Control.State.startscreen, Control.Instance.mode);
		// The next press gives the slot back its first character, now the free one.
		Press(host, 0);
		Assert.Equal(before[0], Shown()[0]);
	}

	[Fact]
	public void APlayerSpawnedWithAGivenCharacterChangesItOnAPressLikeTheOthers()
	{
		HostCommands host = Boot("1,1,1,0");
		int[] given = Shown()[0];
		// As a revive does: the slot's player respawned with a character handed to it.
		Persistence.SPAWNATTACH.BroadcastMessage("DeletePlayers", 0, SendMessageOptions.DontRequireReceiver);
		CreatePlayers.Instance.SpawnPlayer(0, new[] { given[0], given[1] }, true, CreatePlayers.SpawnMode.resurrect);
		TestGame.Frames(70);

		Press(host, 0);

		Assert.NotEqual(given, Shown()[0]);
		Assert.Equal(Shown()[0], Persistence.Instance.GetMyLastCharacter(0));
	}

	[Fact]
	public void WithEveryOwnedCharacterOnScreenAPressChangesNothing()
	{
		HostCommands host = Boot(null);
		Assert.Equal(2, Control.PLAYERS);
		int[][] before = Shown();

		Press(host, 1);

		Assert.Equal(before, Shown());
	}

	[Fact]
	public void TheRandomizeButtonRespawnsEverySlotWithDistinctOwnedCharacters()
	{
		HostCommands host = Boot("1,1,1,1");
		PlayerIdentifier[] old = CreatePlayers.Instance.playersList.ToArray();

		TestGame.Type(host, "click RandomizeButton", "frames 30");

		PlayerIdentifier[] now = CreatePlayers.Instance.playersList.ToArray();
		Assert.Equal(4, now.Length);
		Assert.DoesNotContain(now, old.Contains);
		int[][] shown = Shown();
		Assert.All(shown, s => Assert.Contains(Owned(), o => o.SequenceEqual(s)));
		Assert.Equal(4, shown.Select(s => s[0] * 10 + s[1]).Distinct().Count());
		Assert.Equal(shown, Enumerable.Range(0, 4).Select(i => Persistence.Instance.GetMyLastCharacter(i)));
	}

	[Fact]
	public void InSelectModeATappedPlayerOpensTheCollectionAndACardsPlayReturnsWithThatCharacterOnTheSlot()
	{
		HostCommands host = Boot("1,1,1,1", "s\tcurrentAvailabilityFASHION\t1,1,0,0\n");
		TestGame.Type(host, "click SelectModeButton", "frames 5");
		Assert.True(Persistence.CHARSELECTMODE);
		// A card no slot shows (eight characters, four slots): one shown elsewhere would stay with that slot.
		int[] pick = Owned().First(a => a[0] != 1 && !Shown().Any(b => b.SequenceEqual(a)));

		Press(host, 1);
		Assert.Equal(ScenesManager.GScenes.cardCollection, ScenesManager.Instance.currentScene);
		TestGame.Type(host, $"click Set_{(MaterialProvider.AVATARGROUPS)pick[0]}/Slot{pick[1]}/Card", "frames 30", "click DetailPlay", "frames 120");

		Assert.Equal(ScenesManager.GScenes.game, ScenesManager.Instance.currentScene);
		Assert.Equal(Control.State.startscreen, Control.Instance.mode);
		Assert.Equal(pick, Shown()[1]);
	}

	[Fact]
	public void ACardPickedThatAnotherSlotShowsLeavesThatSlotAnotherOwnedCharacter()
	{
		HostCommands host = Boot("1,1,1,1");
		TestGame.Type(host, "click SelectModeButton", "frames 5");
		int[] pick = Shown()[2];

		Press(host, 1);
		TestGame.Type(host, $"click Set_{(MaterialProvider.AVATARGROUPS)pick[0]}/Slot{pick[1]}/Card", "frames 30", "click DetailPlay", "frames 120");

		int[][] shown = Shown();
		Assert.Equal(pick, shown[1]);
		Assert.Equal(4, shown.Select(s => s[0] * 10 + s[1]).Distinct().Count());
		Assert.All(shown, s => Assert.Contains(Owned(), o => o.SequenceEqual(s)));
	}

	[Fact]
	public void TheSelectModeButtonKeepsItsOwnDisabledColourWhenSwitchedOn()
	{
		HostCommands host = Boot(null);
		TestGame.Type(host, "click SelectModeButton", "frames 5");
		UnityEngine.UI.ColorBlock colors = GameCharacterSelectionManager.Instance.selectModeButton.colors;
		Assert.Equal(ColorPalette.Instance.colorPalette[3], colors.normalColor);
		Assert.Equal(UnityEngine.UI.ColorBlock.defaultColorBlock.disabledColor, colors.disabledColor);
	}

	[Fact]
	public void ACardNotOwnedOffersNoPlayButton()
	{
		HostCommands host = Boot("1,2,1,0");
		TestGame.Type(host, "click SelectModeButton", "frames 5");
		Press(host, 1);

		TestGame.Type(host, "click Set_CATS/Slot3/Card", "frames 30");

		Assert.Equal(new[] { Cats, 3 }, CardDetailMain.Instance.cardAvt);
		Assert.False(GameObject.Find("DetailPlay") != null);
	}
}
