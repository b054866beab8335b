using UnityEngine;

/// <summary>
/// The EnvironmentManager of the game scene: per weather (indexed by EnvironmentManager.Type, sunny to
/// xpUP) a template light, a sky material with the two colours the sky blends, and a geometry root with
/// its EnviroSpawner; plus the shared game light, sky and the scenery groups the weather switches.
/// </summary>
public static class GameEnvironment
{
	// Sky top and horizon per weather, in EnvironmentManager.Type order.
	static readonly Color[,] Skies =
	{
		{ new Color(0.35f, 0.6f, 0.95f), new Color(0.8f, 0.9f, 1f) },     // sunny
		{ new Color(0.7f, 0.75f, 0.85f), new Color(0.95f, 0.95f, 1f) },   // snowy
		{ new Color(0.1f, 0.15f, 0.2f), new Color(0.3f, 0.35f, 0.3f) },   // eerie
		{ new Color(0.3f, 0.15f, 0.45f), new Color(0.9f, 0.5f, 0.6f) },   // violetDusk
		{ new Color(0.85f, 0.7f, 0.4f), new Color(1f, 0.9f, 0.7f) },      // sandy
		{ new Color(0.4f, 0.45f, 0.5f), new Color(0.7f, 0.7f, 0.7f) },    // city
		{ new Color(0.1f, 0f, 0.3f), new Color(1f, 0.2f, 0.8f) },         // arcady
		{ new Color(0.05f, 0.3f, 0.1f), new Color(0.5f, 1f, 0.4f) },      // alien
		{ new Color(1f, 0.95f, 0.8f), new Color(1f, 1f, 1f) },            // faith
		{ new Color(0f, 0f, 0f), new Color(0f, 1f, 0f) },                 // glitchField
		{ new Color(0.5f, 0.5f, 0.5f), new Color(0.8f, 0.8f, 0.8f) },     // testBed
		{ new Color(0.3f, 0f, 0f), new Color(0.9f, 0.3f, 0.1f) },         // bossfight
		{ new Color(0.9f, 0.7f, 0.1f), new Color(1f, 0.95f, 0.6f) },      // bossreward
		{ new Color(0.4f, 0.65f, 0.95f), new Color(0.85f, 0.9f, 1f) },    // tutorial
		{ new Color(0.2f, 0.4f, 0.8f), new Color(0.6f, 0.8f, 1f) },       // travel
		{ new Color(0.2f, 0.1f, 0.4f), new Color(0.6f, 0.4f, 1f) },       // xpUP
	};

	public static EnvironmentManager Build(Transform parent)
	{
		GameObject go = Make.Obj("Environment", parent);
		Transform t = go.transform;
		int n = (int)EnvironmentManager.Type.none;

		Transform lights = Make.Obj("Lighting", t).transform;
		Transform geometry = Make.Obj("Geometry", t).transform;
		var lighting = new Light[n];
		var skies = new Material[n];
		var geometries = new GameObject[n];
		for (int i = 0; i < n; i++)
		{
			string name = ((EnvironmentManager.Type)i).ToString();
			Light light = Make.Obj(name, lights).Add<Light>();
			light.type = LightType.Directional;
			light.color = Color.Lerp(Skies[i, 1], Color.white, 0.5f);
			light.intensity = 0.8f + 0.05f * (i % 5);
			light.transform.eulerAngles = new Vector3(50f, -30f + 5f * i, 0f);
			lighting[i] = light;
			skies[i] = Sky("Sky_" + name, Skies[i, 0], Skies[i, 1]);
			geometries[i] = Make.Obj(name, geometry, typeof(EnviroSpawner));
		}

		Light gameLight = Make.Obj("GameLight", t).Add<Light>();
		gameLight.type = LightType.Directional;

		EnvironmentManager em = go.Add<EnvironmentManager>();
		em.enviroLighting = lighting;
		em.enviroSkybox = skies;
		em.enviroGeometry = geometries;
		em.skyBox = Sky("Skybox", Skies[0, 0], Skies[0, 1]);
		em.gameLight = gameLight;
		em.leftSideProps = Make.Obj("LeftSideProps", t);
		em.churchProps = Make.Obj("ChurchProps", t);
		em.defaultClouds = Make.Obj("Clouds", t);
		em.hellHole = Make.Obj("HellHole", t);
		em.city = Make.Obj("City", t);
		em.roads = Make.Obj("Roads", t);
		em.stripes = Make.Obj("Stripes", t);
		em.tutorialSpawner = Make.Obj("TutorialSpawner", t);
		return em;
	}

	static Material Sky(string name, Color top, Color horizon)
	{
		Material m = new Material(Shader.Find("Skybox/Gradient"));
		m.name = name;
		m.SetColor("_Color1", top);
		m.SetColor("_Color2", horizon);
		return m;
	}
}
