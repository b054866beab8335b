using TMPro;
using UnityEngine;

/// <summary>
/// The prefabs PoolHelper hands to the pools: blank placeholders for effects, with the components their
/// spawners read (a tinted renderer for blood, the particle child of the resurrect effect, the label of
/// the skill text, bodies for the revenge projectiles and dropped coins). Built once, kept across loads.
/// The card of the collection's detail panel comes from CollectionScreens; the boss fight's prefabs from
/// PrefabBoss.
/// </summary>
public static class PrefabPool
{
	static GameObject blood, bones, debris, bombExplosion, coinFall, largeCoin, newHighlight, newHighscore;
	static GameObject resurrectFX, shapeShiftFX, shapeShiftIndicator, skillActionType, selectedParticles;
	static GameObject shell, bomb, ball;

	public static void Fill(PoolHelper ph)
	{
		ph.blood = Keep(ref blood, () => Tinted("Blood", new Color(0.6f, 0f, 0f)));
		ph.bones = Keep(ref bones, () => Make.Prefab("Bones"));
		ph.morePropsDebris = Keep(ref debris, () => Make.Prefab("PropsDebris", typeof(ParticleSystem)));
		ph.bombExplosion = Keep(ref bombExplosion, () => Make.Prefab("BombExplosion", typeof(ParticleSystem)));
		ph.coinFall = Keep(ref coinFall, FallingCoin);
		ph.coinWave = PrefabWaves.CoinWave();
		ph.ghostWave = PrefabWaves.GhostWave();
		ph.largeCoin = Keep(ref largeCoin, LargeCoin);
		ph.newHighlight = Keep(ref newHighlight, () => Make.Prefab("NewHighlight"));
		ph.newHighscoreIngame = Keep(ref newHighscore, () => Make.Prefab("NewHighscoreIngame"));
		ph.resurrectFX = Keep(ref resurrectFX, Resurrect);
		ph.shapeShiftFX = Keep(ref shapeShiftFX, () => Make.Prefab("ShapeShiftFX", typeof(ParticleSystem)));
		ph.shapeShiftIndicator = Keep(ref shapeShiftIndicator, () => Make.Prefab("ShapeShiftIndicator"));
		ph.skillActionType = Keep(ref skillActionType, ActionLabel);
		ph.playerSelectedParticles = Keep(ref selectedParticles, () => Make.Prefab("PlayerSelectedParticles", typeof(ParticleSystem)));
		ph.superTrollProjectile = Keep(ref shell, () => Projectile("TrollShell", "ramp", typeof(TrollShell)));
		ph.superBombProjectile = Keep(ref bomb, () => Projectile("TrollBomb", "bomb", typeof(TrollBomb)));
		ph.superBallProjectile = Keep(ref ball, () => Projectile("TrollBall", "ball", typeof(TrollShell)));
		ph.detailCard = CollectionScreens.DetailCard();
		PrefabBoss.Fill(ph);
	}

	static GameObject Keep(ref GameObject cache, System.Func<GameObject> make)
	{
		if (cache == null)
			cache = make();
		return cache;
	}

	static GameObject Tinted(string name, Color color)
	{
		GameObject go = Make.Prefab(name);
		Material m = new Material(Shader.Find("Standard"));
		m.color = color;
		go.Add<MeshRenderer>().sharedMaterial = m;
		return go;
	}

	static GameObject FallingCoin()
	{
		GameObject go = Make.Prefab("CoinFall", typeof(Rigidbody));
		PrefabWaves.Box(go, Vector3.zero, new Vector3(0.5f, 0.5f, 0.1f)).isTrigger = true;
		go.Add<BonusCoinFall>();
		return go;
	}

	/// <summary>The coin a class skill drops at the player's feet; the player's touch collects it.</summary>
	static GameObject LargeCoin()
	{
		GameObject go = Make.Prefab("LargeCoin", typeof(Rigidbody));
		PrefabWaves.Box(go, Vector3.zero, new Vector3(1.5f, 1.5f, 0.3f)).isTrigger = true;
		go.Add<Coins>().myPropType = PoolHelper.Prop.coin;
		return go;
	}

	/// <summary>StopResurrectParticles reads its first child's particles and the timer beside it.</summary>
	static GameObject Resurrect()
	{
		GameObject go = Make.Prefab("ResurrectFX");
		Make.Obj("Particles", go.transform, typeof(ParticleSystem));
		go.Add<NewUpdateTimer>();
		go.Add<StopResurrectParticles>();
		return go;
	}

	static GameObject ActionLabel()
	{
		GameObject go = Make.Prefab("SkillActionType");
		Make.Obj("Label", go.transform, typeof(TextMeshPro));
		go.Add<ActionTypeMover>();
		return go;
	}

	/// <summary>Revenge shots: the tag tells the waves what hit them ("ramp" launches, "bomb" blows up).</summary>
	static GameObject Projectile(string name, string tag, System.Type script)
	{
		GameObject go = Make.Prefab(name, typeof(Rigidbody));
		go.tag = tag;
		PrefabWaves.Box(go, Vector3.zero, new Vector3(1f, 1f, 1f));
		go.AddComponent(script);
		return go;
	}
}
