/*
 * Boots with or without the JUMPPADS pref, which acts as the debugging switch. The tests then work
 * the debug panel and the keyboard cheats through host commands: "key" and "keyup" press and
 * release a key, "type" enters text, "option" sets a panel option, and "click" presses a button.
 * Results are read back from SRDebug, SROptions, CoinBank, CHEATER, Persistence and the Messenger
 * text.
 */
using System.IO;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>Job: the debug panel and the key cheats.</summary>
public class DebugPanelTests
{
	/// <summary>Boots with debugging on (the JUMPPADS pref, as the panel's JumpPads option saves it) or off.</summary>
	static HostCommands Boot(bool debugging)
	{
		return TestGame.BootWith("i\tJumping\t1\ni\tJUMPPADS\t" + (debugging ? 1 : 0) + "\n", 100);
	}

	/// <summary>
	/// The on-screen Messenger text, where the panel and the cheats report what they did.
	/// </summary>
	static string Message() => GameObject.Find("Messenger").GetComponent<TMP_Text>().text;

	[Fact]
	public void TheDebugPanelGivesCoinsAndGodModeAndTheDKeyHidesItAgain()
	{
		HostCommands host = Boot(true);

		// Two Add200Coins give 400 coins, which are also saved under bank.coins.
		TestGame.Type(host, "key D", "frames 1", "keyup D", "option Add200Coins", "option Add200Coins", "option GodMode true", "frames 2");
		Assert.True(SRDebug.Instance.IsDebugPanelVisible);
		Assert.Equal(400, (int)CoinBank.COINS);
		Assert.Equal(400, PlayerPrefsX.GetLong("bank.coins"));
		Assert.True(CHEATER.GODMODE);
		Assert.Equal("YOU ARE A GOD", Message());

		// A second D press hides the panel. The ClearCoins given after that leaves the 400 coins
		// in place.
		TestGame.Type(host, "key D", "frames 1", "keyup D", "option ClearCoins");
		Assert.False(SRDebug.Instance.IsDebugPanelVisible);
		Assert.Equal(400, (int)CoinBank.COINS);
	}

	[Theory]
	[InlineData(false, false)]
	[InlineData(true, true)]
	public void TheDKeyOpensThePanelOnlyWithDebuggingOn(bool debugging, bool shown)
	{
		HostCommands host = Boot(debugging);
		// D opens the panel only when booted with JUMPPADS set to 1.
		TestGame.Type(host, "key D", "frames 1", "keyup D");
		Assert.Equal(shown, SRDebug.Instance.IsDebugPanelVisible);
	}

	[Fact]
	public void TypingG0dTurnsTheKeyCheatsOnAndOff()
	{
		HostCommands host = Boot(true);

		// "god" spelled with the letter o, followed by Shift, does not turn god mode on.
		TestGame.Type(host, "type god", "frames 1", "key LeftShift", "frames 1", "keyup LeftShift");
		Assert.False(CHEATER.GODMODE);

		TestGame.Type(host, "type g0d", "frames 1");
		Assert.Equal("CHEATS ARE ON", Message());
		// Once "g0d" has switched the cheats on, Shift with A turns on both god mode and
		// AUTOPILOT.
		TestGame.Type(host, "key LeftShift", "key A", "frames 1", "keyup LeftShift", "keyup A");
		Assert.True(CHEATER.GODMODE);
		Assert.True(Persistence.AUTOPILOT);

		// "g0d" again switches the cheats off. Pressing A then leaves AUTOPILOT as it was.
		TestGame.Type(host, "type g0d", "frames 1", "key A", "frames 1", "keyup A");
		Assert.Equal("CHEATS ARE OFF", Message());
		Assert.True(Persistence.AUTOPILOT);
	}

	[Theory]
	[InlineData("Bots")]
	[InlineData("SlowMo")]
	[InlineData("UseContinue")]
	public void AnOptionSetToTrueFlipsWhateverItWas(string option)
	{
		HostCommands host = Boot(true);
		TestGame.Type(host, "key D", "frames 1", "keyup D");
		// Reads the option by name through reflection, so each theory row can test a different
		// SROptions property.
		var property = typeof(SROptions).GetProperty(option);
		bool before = (bool)property.GetValue(SROptions.Current);

		// Setting "true" flips the value instead of setting it, so a second "true" brings back the
		// starting value.
		TestGame.Type(host, "option " + option + " true");
		Assert.Equal(!before, (bool)property.GetValue(SROptions.Current));
		TestGame.Type(host, "option " + option + " true");
		Assert.Equal(before, (bool)property.GetValue(SROptions.Current));
	}

	[Fact]
	public void DuringARunTheDebugPanelSkipsFiveWavesAndSummonsTheBoss()
	{
		HostCommands host = Boot(true);
		TestGame.Type(host, "key D", "frames 1", "keyup D", "option GodMode true", "click StartButton", "frames 200");
		Assert.Equal(Control.State.gameplay, Control.Instance.mode);
		// The current wave is read before the skip, so the expected wave is simply five higher.
		int wave = Control.obscuredWave;

		TestGame.Type(host, "option Skip5Waves");
		Assert.Equal(wave + 5, (int)Control.obscuredWave);
		Assert.Equal("SKIP TO WAVE " + (wave + 5), Message());

		TestGame.Type(host, "option SummonBoss", "frames 5");
		// Summoning the boss switches the environment and shows its title in the incident panel.
		Assert.Equal(EnvironmentManager.Type.bossfight, EnvironmentManager.Instance.currentEnvironment);
		Assert.Equal("BOSS FIGHT!", GameObject.Find("IncidentPanel/Panel/Title").GetComponent<TMP_Text>().text);
	}

	[Fact]
	public void CoinchinkoDropsAreUsedOnlyWhileThereAreAny()
	{
		HostCommands host = Boot(true);
		// Using a drop with none in the bank leaves the count at 0.
		TestGame.Type(host, "key D", "frames 1", "keyup D", "option UseCoinchinkoDrops");
		Assert.Equal(0, (int)CoinBank.COINCHINKODROPS);

		TestGame.Type(host, "option AddCoinchinkoDrops", "option UseCoinchinkoDrops");
		// With a pack size of N, one Add followed by one Use leaves 2N − 1 drops, and the same
		// figure is saved under bank.coinchinkoDrops.
		Assert.Equal(2 * (int)GameSettings.COINSBANK_COINCHINKOPACK - 1, (int)CoinBank.COINCHINKODROPS);
		Assert.Equal((int)CoinBank.COINCHINKODROPS, PlayerPrefsX.GetLong("bank.coinchinkoDrops"));
	}
}
