using UnityEngine;

/// <summary>
/// What the tutorials and incidents need from the scenes: the first-play tutorial's two coins
/// (MaterialProvider.tutorialCoins), the start-screen tips and the bossfight weather's wave.
/// </summary>
public static class EventsSetup
{
	static GameObject tutorialCoins;

	/// <summary>The game scene's part: the start-screen tips (the queued tutorial comments) and the
	/// bossfight weather, whose only wave is the boss (no coins or slow waves during the fight).</summary>
	public static void Game(Transform game, EnvironmentManager em)
	{
		Make.Obj("StartScreenTips", game, typeof(StartScreenTipManager));
		EnviroSpawner boss = em.enviroGeometry[(int)EnvironmentManager.Type.bossfight].GetComponent<EnviroSpawner>();
		boss.obstacles = new[] { PrefabBoss.Wave() };
		boss.enviroSpawningOnly = true;
		boss.noCoinSpawns = boss.noSlowSpawns = boss.noSlowCoinWaves = true;
	}

	/// <summary>Tutorial_Jumping places this at the players' root: a coin over each of the two centre
	/// players (z ±1.25 with 2 or 4 players), high enough that a sharp swipe (a tap) reaches it and a
	/// held one does not. TutorialCoinController counts the coins whose bodies a hit has set free.</summary>
	public static GameObject TutorialCoins()
	{
		if (tutorialCoins != null)
			return tutorialCoins;
		tutorialCoins = Make.Prefab("TutorialCoins");
		Transform row = Make.Obj("Coins", tutorialCoins.transform).transform;
		foreach (float z in new[] { -1.25f, 1.25f })
		{
			GameObject coin = Make.Obj("TutorialCoin", row);
			coin.transform.localPosition = new Vector3(0f, 4.5f, z);
			coin.Add<Rigidbody>();
			PrefabWaves.Box(coin, Vector3.zero, new Vector3(1f, 1f, 1.25f)).isTrigger = true;
			coin.Add<Coins>().myPropType = PoolHelper.Prop.coin;
		}
		tutorialCoins.Add<TutorialCoinController>();
		return tutorialCoins;
	}
}
