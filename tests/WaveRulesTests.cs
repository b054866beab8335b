using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// The rest of the high-score run's wave rules: speed and music pitch rise with the waves,
/// new obstacles unlock at the record thresholds (WaveUnlocks), passengers the players touch are counted.
/// </summary>
public class WaveRulesTests
{
	// The first wave (the bus) reaches the players about 140 frames after the start; a press this many
	// frames after the start clears it (as in RunTests).
	const int JumpTheFirstWave = 134;

	/// <summary>Boots past the first-play tutorial with the given record to the start screen.</summary>
	static HostCommands BootWithRecord(int record) => ScreensTests.BootToStartScreen(
		TestGame.NoTutorials + $"i\t{StatisticsManager.highestWaveScoreKey}\t{record}\n");

	static void StartAndJumpTheFirstWave(HostCommands host)
	{
		TestGame.Type(host, "key Space", "frames 1", "keyup Space", $"frames {JumpTheFirstWave}");
		TestGame.Type(host, "axis p1_action 1", "axis p2_action 1", "frames 2", "axis p1_action 0", "axis p2_action 0");
	}

	static float MusicPitch() => SoundManager.Instance.GetComponents<AudioSource>().First(s => s.loop && s.isPlaying).pitch;

	[Fact]
	public void AWaveBeatenAtARecordThresholdUnlocksTheNextObstacleAndSpeedsUpWavesAndMusic()
	{
		HostCommands host = BootWithRecord(2);
		StartAndJumpTheFirstWave(host);
		Assert.Equal(0, WaveUnlocks.WAVEUNLOCKINDEX);
		float pitch = MusicPitch();
		// The players are in the air: the wave under them counts as the third, the threshold of 3.
		Control.Instance.SetWave(3);
		float speed = Control.WAVESPEED.x;
		TestGame.Frames(120);

		Assert.Equal(3, Control.Instance.wavesBeaten);
		Assert.Equal(1, WaveUnlocks.WAVEUNLOCKINDEX);
		Assert.Equal(Spawner.Instance.obstacles[1].name, Spawner.killWave);
		Assert.True(Control.WAVESPEED.x > speed, $"speed {Control.WAVESPEED.x} after {speed}");
		Assert.True(MusicPitch() > pitch, $"pitch {MusicPitch()} after {pitch}");
	}

	[Theory]
	[InlineData(0, 0, 4)]
	[InlineData(4, 1, 6)]
	[InlineData(15, 4, 0)]
	public void TheSavedRecordDecidesWhichObstaclesAreUnlockedAndTheNextThreshold(int record, int index, int next)
	{
		BootWithRecord(record);

		Assert.Equal(index, WaveUnlocks.WAVEUNLOCKINDEX);
		// The host's spawner has five obstacles (the fifth the flying saucer): with the fifth unlocked there is nothing left.
		Assert.Equal(next == 0 ? TranslationManager.GetUITranslation("game_wave_unlock_complete")
			: TranslationManager.GetUITranslation("game_wave_unlock_next") + " " + next, Control.Instance.unlockStatusText);
	}

	/// <summary>A spawner with an obstacle for each unlock threshold names the last one's wave too.</summary>
	[Fact]
	public void EachObstacleWithAThresholdNamesItsUnlockWave()
	{
		BootWithRecord(0);
		var thresholds = WaveUnlocks.Instance.GetNextUnlockOrder();
		GameObject go = new GameObject("Spawner");
		go.SetActive(false);
		Spawner spawner = go.AddComponent<Spawner>();
		spawner.obstacles = Enumerable.Range(0, thresholds.Count).Select(i => Spawner.Instance.obstacles[i % 5]).ToArray();
		go.SetActive(true);

		Assert.Equal(spawner.obstacles[^1].name, spawner.obstacleUnlockWavesList[thresholds[^1]]);
	}

	[Fact]
	public void PassengersTheJumpingPlayersTouchAreCounted()
	{
		HostCommands host = BootWithRecord(0);
		// Every passenger of the bus prefab rides this time (an inspector value; about two in three otherwise).
		People[] riders = Spawner.Instance.obstacles[0].GetComponentsInChildren<People>(true);
		float chance = riders[0].chanceOfAppearance;
		try
		{
			foreach (People p in riders)
				p.chanceOfAppearance = 1f;
			StartAndJumpTheFirstWave(host);
			TestGame.Frames(120);
		}
		finally
		{
			foreach (People p in riders)
				p.chanceOfAppearance = chance;
		}

		// Each of the two players touched the passenger over its lane.
		Assert.Equal(1, Control.Instance.wavesBeaten);
		Assert.Equal(2, (int)StatisticsManager.perRunPeopleHit);
		Assert.Equal(2, StatisticsManager.statsObject.totalPeopleHit);
		Assert.Equal(2, StatisticsManager.statsObject.peopleHit.Sum());
		Assert.Equal("2", GameObject.Find("Passengers").GetComponent<TextMeshProUGUI>().text);
	}

	[Fact]
	public void TheWaveAnnouncementClearsAfterAPause()
	{
		HostCommands host = ScreensTests.BootToStartScreen(TestGame.NoTutorials + "i\toptions.showXPSequence\t1\n");
		TestGame.Type(host, "key Space", "frames 1", "keyup Space", "frames 30", "click MenuButton", "frames 20", "click ResumeButton", "frames 90");
		Assert.Equal("", GameObject.Find("Permanent/WaveAnnounce").GetComponent<TMP_Text>().text);
	}

	/// <summary>A wave whose lane wakes before its root (the engine keeps no order within a loaded prefab) still
	/// takes the lane as its kid: a despawn puts the lane back in place.</summary>
	[Fact]
	public void ALaneThatWakesBeforeItsRootIsStillItsKid()
	{
		BootWithRecord(0);
		GameObject lane = null;
		EngineHost.RegisterScene("LaneFirst", () =>
		{
			lane = new GameObject("LANE", typeof(Rigidbody), typeof(WaveMovement));
			GameObject root = new GameObject("Wave", typeof(Rigidbody), typeof(WaveMovement));
			root.GetComponent<WaveMovement>().waveRoot = true;
			lane.transform.parent = root.transform;
		});
		Application.LoadLevelAdditive("LaneFirst");
		TestGame.Frames(1);
		lane.transform.localPosition = new Vector3(5f, 0f, 0f);
		lane.transform.parent.GetComponent<WaveMovement>().DoDespawn();

		Assert.Equal(Vector3.zero, lane.transform.localPosition);
	}
}
