using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>The high-score run: start a run, controls, waves, collecting.</summary>
public class RunTests
{
	// The first wave (the bus) reaches the players about 140 frames after the start; a tap this many
	// frames after the start clears it.
	const int JumpTheFirstWave = 134;

	/// <summary>Boots past the first-play tutorial (whose flags hide the start group) to the start screen.</summary>
	static HostCommands BootToStart(System.Action saved = null)
	{
		string prefs = TestGame.NewPrefsFile();
		TestGame.Boot(prefs);
		saved?.Invoke();
		foreach (string flag in new[] { "Jumping", "Swiping", "JumpHigher", "Vehicles" })
			PlayerPrefsX.SetBool(flag, true);
		PlayerPrefs.Save();
		HostCommands host = TestGame.Boot(prefs);
		TestGame.Frames(120);
		return host;
	}

	static void Start(HostCommands host) => TestGame.Type(host, "key Space", "frames 1", "keyup Space");

	static Transform Player(int i) => CreatePlayers.Instance.playersList[i].transform;

	static string Text(string name) => GameObject.Find(name).GetComponent<TextMeshProUGUI>().text;

	/// <summary>Presses the player's action axis for the given frames, then steps on; returns the highest y.</summary>
	static float Press(HostCommands host, int player, int frames, int after = 40)
	{
		float top = 0f;
		TestGame.Type(host, $"axis p{player + 1}_action 1");
		for (int f = 0; f < frames + after; f++)
		{
			if (f == frames)
				TestGame.Type(host, $"axis p{player + 1}_action 0");
			TestGame.Frames(1);
			top = Mathf.Max(top, Player(player).position.y);
		}
		return top;
	}

	[Theory]
	[InlineData("key Space", "keyup Space")]
	[InlineData("axis Start 1", "axis Start 0")]
	[InlineData("click StartButton", "frames 1")]
	public void TheStartInputStartsARunAndCountsIt(string press, string release)
	{
		HostCommands host = BootToStart();
		Assert.Equal(Control.State.startscreen, Control.Instance.mode);

		TestGame.Type(host, press, "frames 1", release, "frames 30");
		// Pressed again during the run it starts nothing new.
		Start(host);

		Assert.Equal(Control.State.gameplay, Control.Instance.mode);
		Assert.Equal(1, PlayerPrefsX.GetInt(StatisticsManager.totalGamesStartedKey, 0));
		Assert.Contains(Object.FindObjectsOfType<WaveMovement>(), w => w.waveRoot && w.name.StartsWith("Wave_Bus"));
	}

	[Fact]
	public void TheActionAxisJumpsThatPlayerOnly()
	{
		HostCommands host = BootToStart();
		Start(host);

		float top = Press(host, 0, 2);

		Assert.True(top > 2.5f, $"player 1 rose to {top}");
		Assert.True(Player(1).position.y < 0.1f);
		Assert.True(Player(0).position.y < 0.1f, "landed again");
	}

	[Theory]
	[InlineData("1", 0)]
	[InlineData("S", 1)]
	public void TheKeyOnAPlayersLabelDrivesItsActionAxis(string key, int player)
	{
		HostCommands host = BootToStart();
		Start(host);

		TestGame.Type(host, "key " + key, "frames 2", "keyup " + key, "frames 10");

		Assert.True(Player(player).position.y > 1f, $"player {player + 1} at {Player(player).position.y}");
		Assert.True(Player(1 - player).position.y < 0.1f);
	}

	[Fact]
	public void AHeldPressJumpsLowerThanATapAndAPressInTheAirDoesNothing()
	{
		HostCommands host = BootToStart();
		Start(host);

		float tap = Press(host, 0, 2);
		float held = Press(host, 0, 20);
		// Tap, then tap again 10 frames later, high in the air: the second press gives no new lift.
		float twice = Press(host, 0, 2, 8);
		twice = Mathf.Max(twice, Press(host, 0, 2, 40));

		Assert.True(held < tap - 1f, $"held {held}, tap {tap}");
		Assert.True(twice < tap + 0.2f, $"tapped twice {twice}, tap {tap}");
	}

	[Fact]
	public void AReplayGhostJumpsFirstAtItsFirstRecordedTime()
	{
		HostCommands host = BootToStart();
		PlayerController ghost = Player(0).GetComponent<PlayerController>();
		ghost.isReplayGhost = true;
		ghost.ghostTimes.Add(new Vector2(1f, 1.1f));
		Start(host);
		float early = 0f, top = 0f;

		for (int f = 0; f < 100; f++)
		{
			TestGame.Frames(1);
			if (f < 55)
				early = Mathf.Max(early, Player(0).position.y);
			else
				top = Mathf.Max(top, Player(0).position.y);
		}

		Assert.True(early < 0.1f, $"rose to {early} before its time");
		Assert.True(top > 0.5f, $"rose to {top} after it");
	}

	[Fact]
	public void AWaveJumpedByThePlayersCountsAndSpeedsTheNextUp()
	{
		HostCommands host = BootToStart();
		Start(host);
		float speed = Control.WAVESPEED.x;
		TestGame.Frames(JumpTheFirstWave);

		TestGame.Type(host, "axis p1_action 1", "axis p2_action 1", "frames 2", "axis p1_action 0", "axis p2_action 0", "frames 120");

		Assert.Equal(1, Control.Instance.wavesBeaten);
		Assert.Equal(2, Control.Instance.currentPlayers);
		Assert.Equal("1", Text("Waves"));
		Assert.True(Control.WAVESPEED.x > speed, $"speed {Control.WAVESPEED.x} after {speed}");
	}

	[Fact]
	public void AWaveNobodyJumpsIsNotCounted()
	{
		HostCommands host = BootToStart();
		Start(host);
		TestGame.Frames(JumpTheFirstWave + 60);

		Assert.Equal(0, Control.Instance.wavesBeaten);
		Assert.Equal(0, Control.Instance.currentPlayers);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void CoinsOfASlowWaveThatThePlayersTouchAreCountedDoubleWithACoinDoublerCard(bool doubler)
	{
		HostCommands host = BootToStart(doubler ? DoublerCard : null);
		// An environment that forces slow waves: each brings its coin waves ahead of it.
		EnvironmentManager.Instance.currentEnviroSpawner.forceSlowSpawn = true;
		Start(host);
		int before = StatisticsManager.statsObject.propsHit[(int)PoolHelper.Prop.coin];

		TestGame.Frames(160);

		int touched = StatisticsManager.statsObject.propsHit[(int)PoolHelper.Prop.coin] - before;
		Assert.True(touched > 0);
		Assert.Equal(doubler ? 2 * touched : touched, (int)CoinBank.COINS);
		Assert.Equal(((int)CoinBank.COINS).ToString(), Text("Coins"));
	}

	/// <summary>Owns one card of the coin-doubler class.</summary>
	static void DoublerCard() => PlayerPrefsX.SetIntArray("currentAvailability"
		+ (MaterialProvider.AVATARGROUPS)CharacterClassData.Instance.coinDoublerClass, new[] { 1, 0, 0, 0 });

	[Fact]
	public void OnATouchDeviceATapOnALaneJumpsThatLanesPlayer()
	{
		HostCommands host = BootToStart();
		Start(host);
		// What a touch device (or the debug panel's force-touch) sets: presses come from the lane taps.
		Control.TOUCHDEVICE = true;
		Camera cam = ScenesManager.Instance.GameCamera.GetComponent<Camera>();
		Vector3 lane = cam.WorldToScreenPoint(Player(0).position + new Vector3(-3f, 0f, 0f));
		float top = 0f;

		TestGame.Type(host, $"tap {lane.x:0} {lane.y:0}");
		for (int f = 0; f < 30; f++)
		{
			TestGame.Frames(1);
			top = Mathf.Max(top, Player(0).position.y);
		}

		Assert.True(top > 2.5f, $"player 1 rose to {top}");
		Assert.True(Player(1).position.y < 0.1f);
	}
}
