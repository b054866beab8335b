using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The bossfight incident brings the boss wave: the robot's parts fly
/// together (about 8 s), then it shoots at the players from its feet; a player it hits sends the shot back
/// to its weak point, and after 6 hits (one more per boss beaten before) it falls. The win is counted,
/// the reward weather follows and the next wave comes. The bots jump the first wave, then stand still.
/// </summary>
public class BossTests
{
	static HostCommands Boot(string saved)
	{
		// two players: a player count chosen in an earlier boot is forgotten
		return TestGame.BootWith("i\tJumping\t1\n" + TestGame.NoTutorials + saved, 120);
	}

	static BossController Boss => Object.FindObjectOfType<BossController>();

	/// <summary>Steps until the robot stands and fights, then switches the bots off.</summary>
	static BossController UntilTheFight()
	{
		for (int i = 0; i < 150 && (Boss == null || Boss.bossMode != BossController.BossMode.fight); i++)
			TestGame.Frames(10);
		Assert.Equal(BossController.BossMode.fight, Boss.bossMode);
		if (Persistence.AUTOPILOT)
			CHEATER.Instance.ToggleAutopilot();
		return Boss;
	}

	/// <summary>Steps until the robot has fallen and broken apart (its body is then hidden).</summary>
	static void UntilTheFall(BossController boss)
	{
		for (int i = 0; i < 120 && boss.bossMode == BossController.BossMode.fight; i++)
			TestGame.Frames(5);
		TestGame.Frames(60);
	}

	[Fact]
	public void TheSummonedBossFallsToItsReturnedShotsAndTheRewardWeatherFollows()
	{
		HostCommands host = Boot("i\tJUMPPADS\t1\n");
		TestGame.Type(host, "key Space", "frames 2", "keyup Space", "frames 20",
			"key D", "frames 1", "keyup D", "option Bots true", "option SummonBoss", "key D", "frames 1", "keyup D", "frames 10");
		Assert.Equal(TranslationManager.GetUITranslation("Incident_bossfight_title"), GUIIncidentPanel.Instance.title.text);
		Assert.Equal(EnvironmentManager.Type.bossfight, EnvironmentManager.Instance.currentEnvironment);

		BossController boss = UntilTheFight();
		TestGame.Frames(40);
		Assert.NotEmpty(Object.FindObjectsOfType<BossProjectiles>());
		Assert.Equal(0, boss.hits);
		UntilTheFall(boss);

		Assert.Equal(BossController.BossMode.death, boss.bossMode);
		Assert.Equal(6, boss.hits);
		Assert.Equal(1, StatisticsManager.statsObject.bossBeaten);
		Assert.Equal(EnvironmentManager.Type.bossreward, EnvironmentManager.Instance.currentEnvironment);
		Assert.Equal(3, Control.wave);
		Assert.Equal(Control.State.gameplay, Control.Instance.mode);
		Assert.Empty(Object.FindObjectsOfType<BossProjectiles>());
	}

	/// <summary>A thrown person (noRebound) that hits a player drops there: once the players jump away
	/// it does not fly on past them.</summary>
	[Fact]
	public void APersonTheRobotThrowsDropsWhereItHitsAPlayer()
	{
		// a robot beaten 20 times before takes 26 hits: shots enough for a thrown person
		HostCommands host = Boot("i\tstats.bossBeatenKey\t20\n");
		TestGame.Type(host, "key Space", "frames 2", "keyup Space", "frames 20");
		CHEATER.Instance.ToggleAutopilot();
		IncidentManager.Instance.StartIncident(IncidentManager.Incident.bossfight);
		UntilTheFight();
		BossProjectiles person = null;
		for (int i = 0; i < 600 && person == null; i++)
		{
			TestGame.Frames(1);
			foreach (BossProjectiles p in Object.FindObjectsOfType<BossProjectiles>())
				if (p.noRebound && p.rb.useGravity)
					person = p;
		}
		TestGame.Type(host, "axis p1_action 1", "axis p2_action 1", "frames 2", "axis p1_action 0", "axis p2_action 0", "frames 30");

		Assert.True(person.transform.position.x < 0f, $"x {person.transform.position.x}");
	}

	[Theory]
	[InlineData(15, true)]
	[InlineData(14, false)]
	public void FifteenCagedAliensInARunBringTheBoss(int aliens, bool boss)
	{
		HostCommands host = Boot("");
		TestGame.Type(host, "key Space", "frames 2", "keyup Space", "frames 10");
		StatisticsManager.perRunClassActions[(int)UnlockClassEnum.ALIENS] = aliens;
		TestGame.Frames(40);

		Assert.Equal(boss, Control.Instance.incidentHappened);
		Assert.Equal(boss, EnvironmentManager.Instance.currentEnvironment == EnvironmentManager.Type.bossfight);
	}

	[Theory]
	[InlineData(0, 6)]
	[InlineData(2, 8)]
	public void EachBossBeatenBeforeNeedsOneHitMore(int beaten, int hits)
	{
		HostCommands host = Boot($"i\tstats.bossBeatenKey\t{beaten}\n");
		TestGame.Type(host, "key Space", "frames 2", "keyup Space", "frames 20");
		CHEATER.Instance.ToggleAutopilot();
		IncidentManager.Instance.StartIncident(IncidentManager.Incident.bossfight);

		BossController boss = UntilTheFight();
		UntilTheFall(boss);

		Assert.Equal(hits, boss.hits);
		Assert.Equal(beaten + 1, StatisticsManager.statsObject.bossBeaten);
	}
}
