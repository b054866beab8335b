using UnityEngine;

/// <summary>
/// The game scene (named by NavigationFunctions.gameFile): one root carrying Control, with everything
/// else under it, so the reload that destroys the root takes the whole scene. Waves come from the
/// Spawner at x -60 and drive along +x over the road past the players, who stand in a row along z at
/// the origin; Control's x + 30 is where waves end. Creation order is Awake order: TutorialManager sits
/// on the root before Control, whose Awake already calls its GameReady.
/// </summary>
public static class GameScene
{
	public static void Build()
	{
		GameObject root = Make.Obj("GAME", null, typeof(TutorialManager), typeof(Control), typeof(UpdateTimer));
		Transform t = root.transform;

		Road(t);

		GameObject spawner = Make.Obj("Spawner", t);
		spawner.transform.position = new Vector3(-60f, 0f, 0f);
		spawner.Add<Spawner>().obstacles = PrefabWaves.Obstacles();
		spawner.Add<SlowCoinsSpawner>();
		Make.Obj("WaveUnlocks", t, typeof(WaveUnlocks));

		Make.Obj("Players", t).Add<CreatePlayers>().playerSource = PrefabPlayer.Get();

		EventsSetup.Game(t, GameEnvironment.Build(t));

		Camera gameCamera = ScenesManager.Instance != null && ScenesManager.Instance.GameCamera != null
			? ScenesManager.Instance.GameCamera.GetComponent<Camera>() : null;
		Make.Obj("TouchRaycastManager", t).Add<TouchRaycastManager>().checkCamera = gameCamera;

		// The camera itself lives in "Progress"; these follow its offsets and shakes here.
		GameObject rig = Make.Obj("GameCameraRig", t, typeof(GameCamera));
		Make.Obj("MainCamera", rig.transform, typeof(_c_Shake));

		// The roadside snail sign that warns of slow waves (and of mixed slow and fast ones).
		SnailSignManager snail = Make.Obj("SnailSign", t).Add<SnailSignManager>();
		snail.snailSign = Make.Obj("Snail", snail.transform);
		snail.slowSpeedSign = Make.Obj("SlowAndFast", snail.transform);
		snail.transform.position = new Vector3(-8f, 0f, 6f);
		ModesGui.Hoop(t);
	}

	/// <summary>The road the players stand on and the waves drive over (tag "ground"), far enough both
	/// ways for every spawn offset and the despawn line.</summary>
	static void Road(Transform parent)
	{
		GameObject road = Make.Obj("Road", parent);
		road.tag = "ground";
		PrefabWaves.Box(road, new Vector3(-50f, -0.5f, 0f), new Vector3(300f, 1f, 14f));

		// The kerb behind the players (layer 9): SuperTrolling finds each player's launch point on it.
		GameObject kerb = Make.Obj("Kerb", parent);
		kerb.layer = 9;
		PrefabWaves.Box(kerb, new Vector3(2f, 1f, 0f), new Vector3(1f, 3f, 14f)).isTrigger = true;
	}
}
