using UnityEngine;

/// <summary>
/// The wave prefabs the Spawner (obstacles[]), SlowCoinsSpawner and PoolHelper spawn from pool "Game".
/// A wave is a root with WaveMovement (waveRoot) and a Rigidbody; its direct children named "LANE" carry
/// WaveMovement and a Rigidbody of their own and move on as separate bodies along +x. The vehicles'
/// boxes span every lane (z -5..5), so each works for 2, 4 or 8 players. Prefabs are assets: built once,
/// kept across game scene loads.
/// </summary>
public static class PrefabWaves
{
	static GameObject[] obstacles;
	static GameObject coinWave, ghostWave;

	public const float LaneWidth = 10f;

	/// <summary>Spawner.obstacles: index 0 is the first wave of a run; later ones unlock with the record.</summary>
	public static GameObject[] Obstacles()
	{
		if (obstacles == null || obstacles[0] == null)
			obstacles = new[] { Bus(), Cars(), Trucks(), Convoy(), AlienUfo() };
		return obstacles;
	}

	/// <summary>Coins above the road (PoolHelper.coinWave), an arc of three over each lane of four;
	/// coin waves from the slow-coin spawner run at twice the base speed.</summary>
	public static GameObject CoinWave()
	{
		if (coinWave != null)
			return coinWave;
		coinWave = Root("CoinWave");
		WaveMovement lane = Lane(coinWave, 0f);
		// The coins' lane has no collider to stand on: it floats, it never counts for the wave's end, and it
		// despawns itself once past (a coin wave, whichever spawner sends it).
		lane.doNotRegister = true;
		coinWave.GetComponent<WaveMovement>().IAMCOIN = lane.IAMCOIN = true;
		lane.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
		float[] heights = { 1.5f, 3f, 1.5f };
		for (int row = 0; row < 4; row++)
			for (int i = 0; i < heights.Length; i++)
			{
				GameObject coin = Make.Obj("Coin", lane.transform);
				coin.transform.localPosition = new Vector3(-2f * i, heights[i], LaneZ(row));
				coin.Add<Rigidbody>();
				Box(coin, Vector3.zero, new Vector3(1f, 1f, 1.25f)).isTrigger = true;
				Coins c = coin.Add<Coins>();
				c.myPropType = PoolHelper.Prop.coin;
				c.objectChanceOfAppearance = 1f;
			}
		return coinWave;
	}

	/// <summary>The z of lane row 0..3 when four play; with two or eight players every player still
	/// touches a row (rows are 1.25 deep).</summary>
	static float LaneZ(int row) => -3.75f + 2.5f * row;

	/// <summary>PoolHelper.ghostWave: a fast ghost that sweeps past once (WaveGhost), held at its height.</summary>
	public static GameObject GhostWave()
	{
		if (ghostWave != null)
			return ghostWave;
		ghostWave = Make.Prefab("GhostWave", typeof(Rigidbody), typeof(WaveGhost));
		ghostWave.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation;
		return ghostWave;
	}

	/// <summary>A bus with passengers on its roof, one over each lane of four (People, avatars from the
	/// townsfolk group); about two in three of them ride each time.</summary>
	static GameObject Bus()
	{
		GameObject w = Root("Wave_Bus");
		WaveMovement lane = Lane(w, 0f);
		Vehicle(lane.gameObject, 5f, 1.5f);
		for (int i = 0; i < 4; i++)
		{
			GameObject person = Make.Obj("Passenger", lane.transform);
			person.transform.localPosition = new Vector3(0f, 1.5f, LaneZ(i));
			Make.Obj("dudeInner", person.transform).Add<RandomAvatarViz>().AvatarGroupMode = MaterialProvider.AVATARGROUPS.TOWNFOLKS;
			person.Add<Rigidbody>();
			Box(person, new Vector3(0f, 0.8f, 0f), new Vector3(1f, 1.6f, 1.25f)).isTrigger = true;
			People people = person.Add<People>();
			people.myPropType = PoolHelper.Prop.people;
			people.objectChanceOfAppearance = people.chanceOfAppearance = 0.66f;
			people.bloodColor = new Color(0.6f, 0f, 0f);
		}
		return w;
	}

	/// <summary>Two cars one after the other, each a random one of its variants (ChooseACar); lanes shift
	/// from wave 6 on (RandomLaneOffsets); may run mixed slow and fast.</summary>
	static GameObject Cars()
	{
		GameObject w = Root("Wave_Cars");
		w.GetComponent<WaveMovement>().speedMixPossible = true;
		w.Add<RandomLaneOffsets>().xOffset = 1f;
		for (int i = 0; i < 2; i++)
		{
			WaveMovement lane = Lane(w, -25f * i);
			lane.gameObject.Add<ChooseACar>();
			Vehicle(Make.Obj("Car", lane.transform), 3f, 1.2f);
			Vehicle(Make.Obj("Van", lane.transform), 4f, 1.8f);
			Vehicle(Make.Obj("Pickup", lane.transform), 3.5f, 1.4f);
		}
		return w;
	}

	/// <summary>A truck whose long or short body is picked per spawn (PickLongShort).</summary>
	static GameObject Trucks()
	{
		GameObject w = Root("Wave_Trucks");
		w.GetComponent<WaveMovement>().speedMixPossible = true;
		WaveMovement lane = Lane(w, 0f);
		lane.gameObject.Add<PickLongShort>();
		Vehicle(Make.Obj("LONG", lane.transform), 9f, 1.6f);
		Vehicle(Make.Obj("SHORT", lane.transform), 4f, 1.6f);
		return w;
	}

	static GameObject Convoy()
	{
		GameObject w = Root("Wave_Convoy");
		w.GetComponent<WaveMovement>().speedMixPossible = true;
		for (int i = 0; i < 3; i++)
			Vehicle(Lane(w, -22f * i).gameObject, 4f, 1.5f);
		return w;
	}

	/// <summary>A low flying saucer with aliens standing on it, one over each lane of four; each alien
	/// carries a cage (CageController, its model hidden until the army's skill encages it). The name is
	/// the one UnlockModule_Aliens looks for in the spawner's unlock list.</summary>
	static GameObject AlienUfo()
	{
		GameObject w = Root("WAVE_SINGLE_alienUfo");
		WaveMovement lane = Lane(w, 0f);
		Vehicle(Make.Obj("Saucer", lane.transform), 6f, 1f);
		for (int i = 0; i < 4; i++)
		{
			GameObject alien = Make.Obj("Alien", lane.transform);
			alien.transform.localPosition = new Vector3(0f, 1f, LaneZ(i));
			Make.Obj("dudeInner", alien.transform).Add<RandomAvatarViz>().AvatarGroupMode = MaterialProvider.AVATARGROUPS.ALIENS;
			GameObject cage = Make.Obj("Cage", alien.transform);
			cage.Add<CageController>().cage = Make.Obj("CageModel", cage.transform);
			alien.Add<Rigidbody>();
			Box(alien, new Vector3(0f, 0.8f, 0f), new Vector3(1f, 1.6f, 1.25f)).isTrigger = true;
			People people = alien.Add<People>();
			people.myPropType = PoolHelper.Prop.people;
			people.objectChanceOfAppearance = people.chanceOfAppearance = 0.66f;
			people.bloodColor = new Color(0f, 0.6f, 0f);
		}
		return w;
	}

	static GameObject Root(string name)
	{
		GameObject w = Make.Prefab(name, typeof(Rigidbody), typeof(WaveMovement));
		w.GetComponent<WaveMovement>().waveRoot = true;
		return w;
	}

	/// <summary>A "LANE" child at x along the wave; it falls onto the road and drives on.</summary>
	static WaveMovement Lane(GameObject wave, float x)
	{
		GameObject lane = Make.Obj("LANE", wave.transform);
		lane.transform.localPosition = new Vector3(x, 0f, 0f);
		lane.Add<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
		return lane.Add<WaveMovement>();
	}

	/// <summary>A vehicle body: a solid box standing on y 0, across all lanes.</summary>
	static void Vehicle(GameObject go, float length, float height)
	{
		go.layer = 10;
		Box(go, new Vector3(0f, height * 0.5f, 0f), new Vector3(length, height, LaneWidth));
	}

	public static BoxCollider Box(GameObject go, Vector3 center, Vector3 size)
	{
		BoxCollider b = go.Add<BoxCollider>();
		b.center = center;
		b.size = size;
		return b;
	}
}
