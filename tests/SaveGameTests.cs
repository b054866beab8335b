using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job: the save game, CloudSaveManager.WriteSave/LoadSave through the host's `savegame`.</summary>
public class SaveGameTests
{
	const int Cats = (int)MaterialProvider.AVATARGROUPS.CATS;

	/// <summary>Boots past the tutorial with the given prefs lines; the collection is opened once, as LoadSave needs its card sets.</summary>
	static HostCommands Boot(string prefsLines)
	{
		HostCommands host = TestGame.BootWith("i\tJumping\t1\ni\tonboarding.cardRevealed\t1\n" + prefsLines, 200);
		TestGame.Type(host, "click StartToCollection", "frames 60", "click CollectionBack", "frames 60");
		return host;
	}

	static CloudSaveManager.SaveGame Saved() => JsonUtility.FromJson<CloudSaveManager.SaveGame>(PlayerPrefsX.GetString("saveGame01"));

	[Fact]
	public void ASaveWrittenOnOneDeviceRestoresCoinsCardsStatisticsAndTheCollectionOnAnother()
	{
		HostCommands host = Boot("s\tbank.coins\t400\ns\tbank.powerUps\t3\ni\tsaveRequriedCATS\t1\ns\tcurrentAvailabilityCATS\t1,2,0,0\ni\tstats.highestWaveScore\t7\n");
		TestGame.Type(host, "savegame");
		string json = PlayerPrefsX.GetString("saveGame01");

		host = Boot("s\tbank.coins\t20\ns\tcurrentAvailabilitySPORTS\t1,1,0,0\n");
		PlayerPrefsX.SetString("saveGame01", json);
		TestGame.Type(host, "savegame load", "click StartToCollection", "frames 60");

		Assert.Equal(400, (int)CoinBank.COINS);
		Assert.Equal(3, (int)CoinBank.POWERUPS);
		Assert.Equal(7, StatisticsManager.statsObject.highestWaveScore);
		Assert.Equal(new[] { 1, 2, 0, 0 }, CharacterClassData.characterClasses[Cats].currentAvailability);
		Assert.True(CharacterClassData.characterClasses[Cats].saveRequired);
		// A class the save does not hold keeps its cards.
		Assert.Equal(new[] { 1, 1, 0, 0 }, CharacterClassData.characterClasses[(int)MaterialProvider.AVATARGROUPS.SPORTS].currentAvailability);
		Assert.Contains(HostCommands.VisibleTexts(), t => t.EndsWith("/Set_CATS/Slot1/Card/Corner/Count: 2"));
	}

	[Theory]
	[InlineData("", new int[0])]
	[InlineData("i\tsaveRequriedCATS\t1\ni\tsaveRequriedSPORTS\t1\n", new[] { Cats, (int)MaterialProvider.AVATARGROUPS.SPORTS })]
	public void OnlyTheClassesFlaggedAsChangedAreWritten(string prefsLines, int[] ids)
	{
		HostCommands host = Boot("s\tbank.coins\t150\n" + prefsLines);
		TestGame.Type(host, "savegame");

		CloudSaveManager.SaveGame saved = Saved();
		Assert.Equal(150, saved.coins);
		Assert.Equal(ids, saved.classes.Select(c => JsonUtility.FromJson<CloudSaveManager.CharacterClass>(c).ID));
	}

	[Fact]
	public void WithoutASaveLoadingChangesNothing()
	{
		Boot("s\tbank.coins\t150\n");
		// Called as the `savegame load` command calls it, so a throw fails the test instead of being printed.
		CloudSaveManager.LoadSave();
		Assert.Equal(150, (int)CoinBank.COINS);
	}
}
