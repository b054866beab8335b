using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each class's perk acts as its PlayerClass* says, grouped by the kind of perk: jumps (Naked,
/// Sports, Glide), music (Subculture), run start (Superheroes, Law enforcers), smashes (Undead, Aliens, Faith,
/// Gamedev) counted in stats.classActions; the weather classes are in WeatherTests. Each test owns only the
/// cards of the class tried, so every player is of that class.
/// </summary>
public class ClassPowerTests
{
	const int JumpTheFirstWave = 134;

	static HostCommands BootWith(string group, string cards = "1,1,0,0")
	{
		return ScreensTests.BootToStartScreen(TestGame.NoTutorials + "i\tonboarding.skillTutorial\t1\n"
			+ (group == "TOWNFOLKS" ? "" : "s\tcurrentAvailabilityTOWNFOLKS\t0,0,0,0\n")
			+ "s\tcurrentAvailability" + group + "\t" + cards + "\n");
	}

	static HostCommands StartRun(string group, string cards = "1,1,0,0")
	{
		HostCommands host = BootWith(group, cards);
		TestGame.Type(host, "key Space", "frames 1", "keyup Space");
		return host;
	}

	static PlayerIdentifier Player(int i) => CreatePlayers.Instance.playersList[i];

	static int Group(string group) => (int)System.Enum.Parse<MaterialProvider.AVATARGROUPS>(group);

	/// <summary>
	/// Player 1's key, pressed for the given frames at each of the frame offsets within the next 60 frames
	/// (the first wave arrives after 140); returns the frames in the air and the top height.
	/// </summary>
	static (int air, float top) Jumps(HostCommands host, int hold, params int[] at)
	{
		int air = 0;
		float top = 0f;
		for (int f = 0; f < 60; f++)
		{
			if (at.Contains(f))
				TestGame.Type(host, "axis p1_action 1");
			if (at.Any(a => f == a + hold))
				TestGame.Type(host, "axis p1_action 0");
			TestGame.Frames(1);
			float y = Player(0).transform.position.y;
			top = Mathf.Max(top, y);
			air += y > 0.1f ? 1 : 0;
		}
		return (air, top);
	}

	[Theory]
	[InlineData("TOWNFOLKS", false)]
	[InlineData("MADMAX", true)]
	public void OnlyTheNakedJumpAgainInTheAir(string group, bool twice)
	{
		HostCommands host = StartRun(group);
		float once = Jumps(host, 2, 0).top;
		float again = Jumps(host, 2, 0, 12).top;

		Assert.Equal(twice, again > once + 1f);
	}

	[Theory]
	[InlineData("TOWNFOLKS", false)]
	[InlineData("SPORTS", true)]
	public void TheSportsJumpHigher(string group, bool higher)
	{
		HostCommands host = StartRun(group);
		float top = Jumps(host, 2, 0).top;

		// A town folk's tap rises to about 3.16.
		Assert.Equal(higher, top > 3.25f);
	}

	[Theory]
	[InlineData("TOWNFOLKS", false)]
	[InlineData("CRAFTS", true)]
	public void AHeldJumpGlidesDownOnlyForTheGliders(string group, bool glides)
	{
		HostCommands host = StartRun(group);
		// A held press brakes the rise: a town folk lands after about 20 frames, a glider hangs on.
		int held = Jumps(host, 59, 0).air;

		Assert.Equal(glides, held > 30);
	}

	[Theory]
	[InlineData("TOWNFOLKS", "1,1,0,0", 1, 1f)]
	[InlineData("SUPERHEROES", "1,1,0,0", 10, 1f)]
	[InlineData("SUPERHEROES", "1,1,1,1", 20, 1f)]
	[InlineData("LAWENFORCEMENT", "1,1,0,0", 1, 0.8f)]
	public void SuperheroesStartLaterAndLawEnforcersSlowTheWaves(string group, string cards, int wave, float speedFactor)
	{
		StartRun(group, cards);
		TestGame.Frames(10);

		Assert.Equal(Control.State.gameplay, Control.Instance.mode);
		Assert.Equal(wave, Control.wave);
		Assert.Equal(speedFactor, Control.Instance.SpeedReductionFactor, 3);
	}

	[Theory]
	[InlineData("TOWNFOLKS", false)]
	[InlineData("SUBCULTURE", true)]
	public void TheSubcultureChangeTheSongOnTheStartScreen(string group, bool finefin)
	{
		BootWith(group);

		Assert.Equal(finefin, SoundManager.Instance.GetComponents<AudioSource>().Any(s => s.loop && s.isPlaying && s.clip.name == "finefin"));
	}

	/// <summary>The people of the first wave (the bus's passengers), once it is on its way.</summary>
	static People[] Passengers() => Object.FindObjectsOfType<People>().Where(p => p.gameObject.activeInHierarchy).ToArray();

	[Theory]
	[InlineData(2, 2)]
	[InlineData(0, 1)]
	public void EachUndeadSmashDropsALargeCoinAndCountsButOneFrameCountsOnce(int framesBetween, int actions)
	{
		// all four undead owned: the skill recharges at once
		StartRun("UNDEAD", "1,1,1,1");
		TestGame.Frames(60);
		People[] people = Passengers();
		int coins = LargeCoins();

		// What a passenger the player runs into tells it (People.PostBeenHit).
		Player(0).Smashed(people[0]);
		TestGame.Frames(framesBetween);
		Player(0).Smashed(people[1]);
		TestGame.Frames(2);

		Assert.Equal(actions, StatisticsManager.statsObject.classActions[Group("UNDEAD")]);
		Assert.Equal(coins + actions, LargeCoins());
	}

	[Fact]
	public void AUsedSkillChargesForFourLessItsClassMembersWaves()
	{
		StartRun("UNDEAD");
		TestGame.Frames(60);
		People[] people = Passengers();

		Player(0).Smashed(people[0]);
		Control.Instance.AddWaves(2);
		TestGame.Frames(2);
		Player(0).Smashed(people[1]);
		TestGame.Frames(2);
		Assert.Equal(1, StatisticsManager.statsObject.classActions[Group("UNDEAD")]);

		// two undead owned: ready again once two more waves have passed
		Control.Instance.AddWaves(1);
		TestGame.Frames(2);
		Player(0).Smashed(people[0]);
		TestGame.Frames(2);
		Assert.Equal(2, StatisticsManager.statsObject.classActions[Group("UNDEAD")]);
	}

	static int LargeCoins() => Object.FindObjectsOfType<Transform>().Count(t => t.name.StartsWith("LargeCoin") && t.gameObject.activeInHierarchy);

	[Fact]
	public void AnAlienSmashingAPassengerTakesItsShapeForAsManyWavesAsAliensAreOwned()
	{
		StartRun("ALIENS");
		TestGame.Frames(60);
		PlayerIdentifier alien = Player(0);
		int[] own = { alien.avt[0], alien.avt[1] };
		People passenger = Passengers()[0];

		alien.Smashed(passenger);
		TestGame.Frames(2);

		Assert.Equal(PlayerIdentifier.ShapeShift.swapped, alien.shiftStatus);
		Assert.Equal(passenger.avt[0], alien.avt[0]);
		Assert.Equal(1, StatisticsManager.statsObject.classActions[Group("ALIENS")]);
		// Two aliens owned: the shape lasts two more waves.
		Control.Instance.AddWaves(2);
		TestGame.Frames(2);
		Assert.Equal(PlayerIdentifier.ShapeShift.swapped, alien.shiftStatus);
		Control.Instance.AddWaves(1);
		TestGame.Frames(2);
		Assert.Equal(PlayerIdentifier.ShapeShift.ready, alien.shiftStatus);
		Assert.Equal(own, alien.avt);
	}

	[Fact]
	public void AFaithSmashRevivesTheDeadTeamMate()
	{
		HostCommands host = StartRun("FAITH");
		TestGame.Frames(JumpTheFirstWave);
		TestGame.Type(host, "axis p1_action 1", "frames 2", "axis p1_action 0", "frames 60");
		Assert.Equal(1, Control.Instance.currentPlayers);

		Player(0).Smashed(Passengers()[0]);
		TestGame.Frames(10);

		Assert.Equal(2, Control.Instance.currentPlayers);
		Assert.Equal(1, StatisticsManager.statsObject.classActions[Group("FAITH")]);
	}

	[Fact]
	public void AGamedevSmashSkipsAWaveForEachGamedevOwned()
	{
		StartRun("GAMEDEV");
		TestGame.Frames(60);
		int wave = Control.wave;

		Player(0).Smashed(Passengers()[0]);
		TestGame.Frames(2);

		Assert.Equal(wave + 2, Control.wave);
		Assert.Equal(1, StatisticsManager.statsObject.classActions[Group("GAMEDEV")]);
	}

	/// <summary>
	/// Both players clear the first wave; the wave under them counts as the fifteenth, so the next is the host's
	/// flying saucer (its visitors ride with a chance) once the incident banner it brings is gone.
	/// </summary>
	static People Visitor(HostCommands host)
	{
		TestGame.Type(host, "axis p1_action 1", "axis p2_action 1", "frames 2", "axis p1_action 0", "axis p2_action 0");
		Control.Instance.SetWave(15);
		for (int i = 0; i < 1500 && !Passengers().Any(p => p.myType == MaterialProvider.AVATARGROUPS.ALIENS); i++)
			TestGame.Frames(1);
		return Passengers().First(p => p.myType == MaterialProvider.AVATARGROUPS.ALIENS);
	}

	[Fact]
	public void TheArmyCagesAVisitorButNoTownsfolk()
	{
		// A record of 10: clearing the fifteenth wave unlocks the fifth obstacle, which comes next.
		HostCommands host = ScreensTests.BootToStartScreen(TestGame.NoTutorials + "i\tonboarding.skillTutorial\t1\n"
			+ $"i\t{StatisticsManager.highestWaveScoreKey}\t10\ns\tcurrentAvailabilityTOWNFOLKS\t0,0,0,0\ns\tcurrentAvailabilityARMY\t1,1,0,0\n");
		TestGame.Type(host, "key Space", "frames 1", "keyup Space", "frames 60");
		Player(0).Smashed(Passengers()[0]);
		TestGame.Frames(JumpTheFirstWave - 60);
		Assert.Equal(0, StatisticsManager.statsObject.classActions[Group("ARMY")]);

		People visitor = Visitor(host);
		CageController cage = visitor.GetComponentInChildren<CageController>();
		Assert.False(cage.cage.activeSelf);
		Player(0).Smashed(visitor);
		TestGame.Frames(2);

		Assert.True(cage.encaged);
		Assert.True(cage.cage.activeSelf);
		Assert.Equal(1, StatisticsManager.statsObject.classActions[Group("ARMY")]);
	}

	[Theory]
	[InlineData("ARMY", EnvironmentManager.Type.alien)]
	[InlineData("COINDOUBLER", EnvironmentManager.Type.city)]
	public void TheArmyAndTheBankersBringTheirWeatherToTheRun(string group, EnvironmentManager.Type weather)
	{
		StartRun(group);
		TestGame.Frames(10);

		Assert.Equal(Control.State.gameplay, Control.Instance.mode);
		Assert.Equal(weather, EnvironmentManager.Instance.currentEnvironment);
	}

	[Theory]
	[InlineData("TOWNFOLKS", "1,1,0,0")]
	[InlineData("COINCHINKO", "1,1,0,0")]
	[InlineData("COINCHINKO", "0,0,1,1")]
	public void EveryCoinchinkoJumpsLikeATownFolk(string group, string cards)
	{
		HostCommands host = StartRun(group, cards);
		(int air, float top) = Jumps(host, 2, 0, 12);

		// The third sub-character (cards 0,0,1,1 give player 1 sub-character 2) also asks for its look swap
		// (ChangeSubCharacter); the jump is the base one: a tap rises to about 3.16, a press in the air is not a jump.
		Assert.InRange(top, 3.1f, 3.25f);
		Assert.InRange(air, 30, 40);
	}

	[Theory]
	[InlineData("TOWNFOLKS", 20)]
	[InlineData("COINDOUBLER", 40)]
	public void OwningABankerMakesEveryCoinCountTwice(string group, int coins)
	{
		HostCommands host = BootWith(group);
		// An environment that forces slow waves: each brings its coin waves ahead of it.
		EnvironmentManager.Instance.currentEnviroSpawner.forceSlowSpawn = true;
		TestGame.Type(host, "key Space", "frames 1", "keyup Space", "frames 160");

		Assert.Equal(Control.State.gameplay, Control.Instance.mode);
		Assert.Equal(coins, (int)StatisticsManager.perRunCoinsCollected);
		Assert.Equal(coins, (int)CoinBank.COINS);
	}
}
