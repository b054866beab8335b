using UnityEngine;

/// <summary>
/// The boss fight's prefabs. The boss wave (the bossfight weather's only wave) is one "LANE" with
/// SpawnBoss, 20 units from the players; the lane's body is the tall platform behind the robot. The
/// robot (MaterialProvider.robotBoss) stands on the lane: parts that fly in from above, a glowing weak
/// point on its belly, two foot shooters, smoke and fire, and its torso box (the fall collider) that
/// slides down the platform's face when it falls. The projectiles (PoolHelper) fly at the players;
/// a player's touch sends them back; the people fall instead.
/// </summary>
public static class PrefabBoss
{
	static GameObject wave, robot, vehicle, projectile, people, explosion;

	// the boss lane's distance ahead of the Spawner: the robot stands at x -20, inside the x > -30
	// where BossProjectiles fly
	const float LaneX = 50f;
	const int ProjectileLayer = 22;

	public static void Fill(PoolHelper ph)
	{
		// shots in and out pass through each other
		Physics.IgnoreLayerCollision(ProjectileLayer, ProjectileLayer);
		// prefabs live until the engine is reset (a test's new boot): made again then
		if (vehicle == null)
		{
			vehicle = Projectile("BossVehicle", new Vector3(4f, 1.5f, 10f), false);
			projectile = Projectile("BossProjectile", new Vector3(2f, 1f, 10f), false);
			people = Projectile("BossPeople", new Vector3(1f, 1.6f, 10f), true);
			explosion = Make.Prefab("BossProjectileExplosion", typeof(ParticleSystem));
		}
		ph.bossVehicle = vehicle;
		ph.bossProjectile = projectile;
		ph.bossPeople = people;
		ph.bossProjectileExplosion = explosion;
	}

	/// <summary>The wave the bossfight weather spawns: it stands still (override speed 0) until the robot falls.</summary>
	public static GameObject Wave()
	{
		if (wave != null)
			return wave;
		wave = Make.Prefab("Wave_Boss", typeof(Rigidbody), typeof(WaveMovement));
		WaveMovement root = wave.GetComponent<WaveMovement>();
		root.waveRoot = true;
		root.overrideMovement = true;
		root.overrideSpeed = Vector3.zero;
		GameObject lane = Make.Obj("LANE", wave.transform);
		lane.transform.localPosition = new Vector3(LaneX, 0f, 0f);
		// nothing the robot shoots or sends back moves it along the road
		lane.Add<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
		lane.Add<WaveMovement>();
		PrefabWaves.Box(lane, new Vector3(-3f, 6f, 0f), new Vector3(3f, 12f, 10f));
		lane.Add<SpawnBoss>();
		return wave;
	}

	public static GameObject Robot()
	{
		if (robot != null)
			return robot;
		robot = Make.Prefab("RobotBoss");
		robot.Add<Rigidbody>().isKinematic = true;
		BossController boss = robot.Add<BossController>();
		// the torso: when the robot falls it drops 7 units down the platform's face onto the road
		boss.fallCollider = PrefabWaves.Box(robot, new Vector3(0f, 9f, 0f), new Vector3(3f, 4f, 6f));
		Transform t = robot.transform;

		boss.lowerBody = Make.Obj("LowerBody", t).Add<Animator>();
		boss.upperbody = Make.Obj("UpperBody", t).Add<Animator>();
		Transform lower = boss.lowerBody.transform, upper = boss.upperbody.transform;
		boss.leftUpperLeg = Part("LeftUpperLeg", lower, 0f, 3.5f, -1.5f);
		boss.leftLowerLeg = Part("LeftLowerLeg", lower, 0f, 2f, -1.5f);
		boss.leftAnkle = Part("LeftAnkle", lower, 0f, 1f, -1.5f);
		boss.leftFoot = Part("LeftFoot", lower, 0.5f, 0.4f, -1.5f);
		boss.rightUpperLeg = Part("RightUpperLeg", lower, 0f, 3.5f, 1.5f);
		boss.rightLowerLeg = Part("RightLowerLeg", lower, 0f, 2f, 1.5f);
		boss.rightAnkle = Part("RightAnkle", lower, 0f, 1f, 1.5f);
		boss.rightFoot = Part("RightFoot", lower, 0.5f, 0.4f, 1.5f);
		boss.belly = Part("Belly", upper, 0f, 5.2f, 0f);
		boss.chest = Part("Chest", upper, 0f, 7.8f, 0f);
		boss.head = Part("Head", upper, 0f, 10f, 0f);
		boss.leftUpperArm = Part("LeftUpperArm", upper, 0f, 8.5f, -3f);
		boss.leftLowerArm = Part("LeftLowerArm", upper, 0.5f, 7f, -3.5f);
		boss.leftHand = Part("LeftHand", upper, 1f, 5.8f, -3.5f);
		boss.rightUpperArm = Part("RightUpperArm", upper, 0f, 8.5f, 3f);
		boss.rightLowerArm = Part("RightLowerArm", upper, 0.5f, 7f, 3.5f);
		boss.rightHand = Part("RightHand", upper, 1f, 5.8f, 3.5f);

		// where the parts fly in from (scattered ±10 around these)
		boss.bellyStart = Point("BellyStart", t, 0f, 25f, 0f);
		boss.chestStart = Point("ChestStart", t, 0f, 30f, 0f);
		boss.headStart = Point("HeadStart", t, 0f, 35f, 0f);
		boss.leftFootStart = Point("LeftFootStart", t, 0f, 20f, -12f);
		boss.rightFootStart = Point("RightFootStart", t, 0f, 20f, 12f);
		boss.leftArmStart = Point("LeftArmStart", t, 0f, 28f, -15f);
		boss.rightArmStart = Point("RightArmStart", t, 0f, 28f, 15f);

		boss.smokeL = Fx("SmokeL", boss.leftUpperArm);
		boss.smokeR = Fx("SmokeR", boss.rightUpperArm);
		boss.smokeBellyL = Fx("SmokeBellyL", boss.belly);
		boss.smokeBellyR = Fx("SmokeBellyR", boss.belly);
		boss.fireL = Fx("FireL", boss.leftLowerArm);
		boss.fireR = Fx("FireR", boss.rightLowerArm);
		boss.fireBelly = Fx("FireBelly", boss.belly);

		// the weak point on the belly's front, in reach of the shots sent back
		GameObject weak = Make.Obj("Weakpoint", boss.belly);
		weak.tag = "bossWeakpoint";
		weak.transform.localPosition = new Vector3(1.6f, 0f, 0f);
		// its own (kinematic) body, so a collision names the weak point itself
		weak.Add<Rigidbody>().isKinematic = true;
		PrefabWaves.Box(weak, Vector3.zero, new Vector3(1f, 1.5f, 3f));
		weak.Add<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard")) { name = "BossWeakpoint" };
		weak.Add<BossWeakpoint>().startColor = new Color(1f, 0.8f, 0f);

		// the shooters at the feet, the right one half a beat later
		Shooter("LeftShooter", t, -2f, false);
		Shooter("RightShooter", t, 2f, true);
		return robot;
	}

	/// <summary>A body part: kinematic until the robot breaks apart (BossController.ActivateRB), its box a trigger till then.</summary>
	static Transform Part(string name, Transform parent, float x, float y, float z)
	{
		GameObject go = Make.Obj(name, parent);
		go.transform.localPosition = new Vector3(x, y, z);
		go.Add<Rigidbody>().isKinematic = true;
		PrefabWaves.Box(go, Vector3.zero, new Vector3(1.2f, 1.2f, 1.2f)).isTrigger = true;
		return go.transform;
	}

	static Transform Point(string name, Transform parent, float x, float y, float z)
	{
		Transform p = Make.Obj(name, parent).transform;
		p.localPosition = new Vector3(x, y, z);
		return p;
	}

	static ParticleSystem Fx(string name, Transform parent) => Make.Obj(name, parent).Add<ParticleSystem>();

	static void Shooter(string name, Transform parent, float z, bool offset)
	{
		GameObject go = Make.Obj(name, parent);
		go.transform.localPosition = new Vector3(3f, 1f, z);
		go.Add<BossProjectileSpawner>().isOffsetFoot = offset;
	}

	/// <summary>A shot at player height, its box across the lanes; people (noRebound) drop when they hit a player.</summary>
	static GameObject Projectile(string name, Vector3 size, bool noRebound)
	{
		GameObject go = Make.Prefab(name);
		// they spin in the art; here the box keeps its heading (only LookAt turns it)
		go.Add<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
		go.layer = ProjectileLayer;
		PrefabWaves.Box(go, Vector3.zero, size);
		go.Add<BossProjectiles>().noRebound = noRebound;
		return go;
	}
}
