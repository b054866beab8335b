using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// The high-score run's power-ups: a cherry (bank.powerUps) buys a power-up on the start screen
/// through the cherry button and the overlay's power-up selection; it holds for the next run.
/// </summary>
public class PowerupTests
{
	/// <summary>Boots past the first-play tutorial and the cherry tip to the start screen with the given cherries.</summary>
	static HostCommands BootWithCherries(long cherries, bool tipSeen = true) => ScreensTests.BootToStartScreen(
		TestGame.NoTutorials + $"i\t{OverlayOptionsManager.powerupCherryExplainPrefsKey}\t{(tipSeen ? 1 : 0)}\ns\tbank.powerUps\t{cherries}\n");

	/// <summary>Opens the selection with the cherry button, presses use and lets the card turn.</summary>
	static void DrawPowerup(HostCommands host, PowerupManager.PowerUpType type)
	{
		PowerupManager.Instance.randomPowerUps = new[] { type };
		TestGame.Type(host, "click CherryButton", "frames 2", "click PowerupUseButton");
		// OK shows only once the card has turned.
		Assert.Null(GameObject.Find("PowerupOkButton"));
		TestGame.Frames(40);
	}

	static bool Shown(string name) => GameObject.Find(name) != null;

	[Fact]
	public void ACherryBuysAPowerUpThatHoldsInTheNextRun()
	{
		HostCommands host = BootWithCherries(2);
		DrawPowerup(host, PowerupManager.PowerUpType.noSlowDownWaves);
		TestGame.Type(host, "click PowerupOkButton", "frames 5");

		Assert.Equal(1, PlayerPrefsX.GetLong("bank.powerUps"));
		Assert.Equal(PowerupManager.PowerUpType.noSlowDownWaves, PowerupManager.CURRENTPOWERUP);
		Assert.False(Shown("powerUpSelect"));
		Assert.NotEmpty(GameObject.Find("PowerupActivate/Card/Title").GetComponent<TextMeshProUGUI>().text);

		// An environment that forces slow waves: the power-up keeps the run's waves regular.
		EnvironmentManager.Instance.currentEnviroSpawner.forceSlowSpawn = true;
		TestGame.Type(host, "key Space", "frames 1", "keyup Space", "frames 5");
		Assert.Equal(Control.State.gameplay, Control.Instance.mode);
		Assert.Equal(Spawner.SpawnMode.regular, Spawner.Instance.currentSpawnMode);
	}

	[Fact]
	public void DiscardingClearsThePowerUpAndTheCherryStaysSpent()
	{
		HostCommands host = BootWithCherries(2);
		DrawPowerup(host, PowerupManager.PowerUpType.superCharged);
		TestGame.Type(host, "click PowerupDiscardButton", "frames 2");

		Assert.Equal(PowerupManager.PowerUpType.none, PowerupManager.CURRENTPOWERUP);
		Assert.Equal(1, PlayerPrefsX.GetLong("bank.powerUps"));
		Assert.False(Shown("PowerupActivate/Card"));
		// The last cherry can still be spent.
		Assert.True(Shown("CherryButton"));
	}

	[Theory]
	[InlineData(0, true, false, false)]
	[InlineData(1, true, true, false)]
	[InlineData(1, false, true, true)]
	public void TheCherryButtonShowsWithCherriesAndTheFirstTimeTheTipExplainsIt(long cherries, bool tipSeen, bool button, bool tip)
	{
		BootWithCherries(cherries, tipSeen);

		Assert.Equal(button, Shown("CherryButton"));
		Assert.Equal(tip, Shown("OVERLAY/Container/cherryTutorial"));
		Assert.Equal(tipSeen || tip, OverlayOptionsManager.powerupCherryExplain);
	}

	[Theory]
	[InlineData(PowerupManager.PowerUpType.none, Spawner.SpawnMode.slow)]
	[InlineData(PowerupManager.PowerUpType.noSlowDownWaves, Spawner.SpawnMode.regular)]
	public void AForcedSlowWaveComesUnlessNoSlowDownsHolds(PowerupManager.PowerUpType powerup, Spawner.SpawnMode mode)
	{
		HostCommands host = BootWithCherries(0);
		PowerupManager.CURRENTPOWERUP = powerup;
		EnvironmentManager.Instance.currentEnviroSpawner.forceSlowSpawn = true;
		TestGame.Type(host, "key Space", "frames 1", "keyup Space", "frames 5");

		Assert.Equal(mode, Spawner.Instance.currentSpawnMode);
		PowerupManager.CURRENTPOWERUP = PowerupManager.PowerUpType.none;
	}
}
