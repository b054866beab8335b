using UnityEngine;

/// <summary>
/// CreatePlayers.playerSource: the player prefab. The root stands on its feet (collider from y 0 to 2),
/// is tagged "Player" on layer 8 and carries PlayerIdentifier, PlayerController and SuperTrolling; the
/// class script (PlayerClass*) is added at spawn from CharacterClassData. Children are what those scripts
/// reach: "Number" (key label), "dudeInner" (the avatar, rendered from MaterialProvider's lists), the
/// icon root with the skill and cooldown icons, the attach points, the lane touch area whose "newZone"
/// (layer 27) the touch raycasts read, the revenge indicators and the autopilot sensor.
/// The player faces the coming waves (-x): its local x runs along world z, across the lanes, which
/// is the axis PlayerController widens the touch zone on (2.5 for four players, the lane spacing).
/// </summary>
public static class PrefabPlayer
{
	static GameObject player;

	public static GameObject Get()
	{
		if (player == null)
			player = Build();
		return player;
	}

	static GameObject Build()
	{
		GameObject p = Make.Prefab("Player");
		p.tag = "Player";
		p.layer = 8;
		Transform t = p.transform;
		t.eulerAngles = new Vector3(0f, -90f, 0f);

		TextMesh number = Make.Obj("Number", t).Add<TextMesh>();
		number.transform.localPosition = new Vector3(0f, -0.6f, 0f);

		GameObject dude = Make.Obj("dudeInner", t);
		dude.Add<RandomPlayerAvatar>();

		GameObject iconRoot = Make.Obj("iconRoot", t);
		iconRoot.transform.localPosition = new Vector3(0f, 3f, 0f);
		GameObject skill = Make.Obj("skill", iconRoot.transform);
		GameObject skillLevel = Make.Obj("skillLevel", skill.transform);
		skillLevel.Add<SpriteRenderer>();
		GameObject classSkillIcon = Make.Obj("classSkillIcon", iconRoot.transform);
		classSkillIcon.Add<SpriteRenderer>();
		classSkillIcon.Add<UGUI_ImageColorFlickr>().cycleMode = UGUI_ImageColorFlickr.Mode.spriteRenderer;
		GameObject chargingIcon = Make.Obj("chargingIcon", iconRoot.transform);
		chargingIcon.Add<SpriteRenderer>();

		Transform localAttach = Make.Obj("localAttach", t).transform;
		Transform outAvatarAttach = Make.Obj("outAvatarAttach", t).transform;
		GameObject selectType = Make.Obj("selectType", t);
		Make.Obj("sportsTurnRoot", t);

		// The lane's touch area, a strip of road along the lane: PlayerController scales and shifts it
		// across the lanes by the player count and tags newZone with the player number, which
		// TouchRaycastManager parses. SuperTrolling leaves it on the road when the player jumps.
		Transform touchArea = Make.Obj("touchArea", t).transform;
		GameObject zone = Make.Obj("newZone", touchArea);
		zone.layer = 27;
		PrefabWaves.Box(zone, Vector3.zero, new Vector3(1f, 0.2f, 30f)).isTrigger = true;
		PlayerTouchRaycastArea newZone = zone.Add<PlayerTouchRaycastArea>();

		// Autopilot: a trigger ahead of the player (towards the coming waves) under a root it stretches.
		GameObject sensorRoot = Make.Obj("sensorRoot", t);
		GameObject sensor = Make.Obj("AutoPilotSensor", sensorRoot.transform);
		PrefabWaves.Box(sensor, new Vector3(0f, 0.5f, 3f), new Vector3(0.5f, 1f, 2f)).isTrigger = true;
		sensor.Add<AutoPilotSensor>();

		// Revenge mode (dead players): the shot's launch direction and the ready indicators.
		Transform direction = Make.Obj("direction", Make.Obj("directionRoot", t).transform).transform;
		direction.localRotation = Quaternion.LookRotation(Vector3.down, Vector3.left); // right: up the lane towards the waves; forward: down, so bombs are lobbed
		GameObject shell = Make.Obj("shell", iconRoot.transform);
		GameObject bomb = Make.Obj("bomb", iconRoot.transform);
		GameObject ball = Make.Obj("ball", iconRoot.transform);
		GameObject scores = Make.Obj("scores", iconRoot.transform);

		Rigidbody rb = p.Add<Rigidbody>();
		rb.mass = 1000f;
		PrefabWaves.Box(p, new Vector3(0f, 1f, 0f), new Vector3(1f, 2f, 1f));

		PlayerIdentifier id = p.Add<PlayerIdentifier>();
		id.iconRoot = iconRoot;
		id.skill = skill;
		id.skillLevel = skillLevel;
		id.classSkillIcon = classSkillIcon;
		id.chargingIcon = chargingIcon;
		id.localAttach = localAttach;
		id.outAvatarAttach = outAvatarAttach;

		PlayerController pc = p.Add<PlayerController>();
		pc.newZone = newZone;
		pc.touchArea = touchArea;
		pc.selectType = selectType;

		SuperTrolling st = p.Add<SuperTrolling>();
		st.shell = shell;
		st.bomb = bomb;
		st.ball = ball;
		st.scores = scores;
		st.direction = direction;
		st.touchArea = touchArea;
		return p;
	}
}
