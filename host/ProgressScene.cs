using System;
using System.Collections.Generic;
using System.IO;
using Google2u;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// The "Progress" scene: the PROGRESS object whose managers live across loads (Persistence makes it
/// DontDestroyOnLoad), the pools, the cameras and the GUI roots (ProgressGui). Creation order is
/// Awake/Start order: the statistics come before the bank and the class data, the localisation
/// before the translation manager, the GUI camera (ScenesManager, which hides the roots) before the roots.
/// </summary>
public static class ProgressScene
{
	public static void Build()
	{
		GameObject progress = Make.Obj("PROGRESS");
		Transform p = progress.transform;

		Persistence persistence = progress.Add<Persistence>();
		NavigationFunctions nav = progress.Add<NavigationFunctions>();
		EngineHost.RegisterScene(nav.gameFile, GameScene.Build);
		CHEATER cheater = progress.Add<CHEATER>();
		cheater.showGui = ~0;
		cheater.hideGui = ~(1 << 5);
		progress.Add<GameSettings>();
		progress.Add<VersionStore>().bundleVersion = "1.0";
		progress.Add<ColorPalette>();
		progress.Add<GuiColorProvider>();
		progress.Add<ClassCardColors>();
		Materials(progress.Add<MaterialProvider>());
		progress.Add<IAPManager>().localPrices = new string[0];
		progress.Add<UnityAdsInitializer>();
		progress.Add<AnalyticsManager>();
		foreach (Type t in new[] { typeof(PowerupManager), typeof(XPLevelManager), typeof(ShadowManager), typeof(FirstLaunchPerformanceChecker),
			typeof(MyEveryplayManager), typeof(IncidentManager), typeof(CrewManager), typeof(PresentsBank), typeof(ScreenShotManager), typeof(ScreenShotManagerGame) })
			progress.AddComponent(t);
		progress.Add<InGameShotCam>().shotCamera = Camera(Make.Obj("ShotCam", p), false);
		MissionManager missions = progress.Add<MissionManager>();
		CollectionWaitController wait = progress.Add<CollectionWaitController>();

		Localisation(p);
		GameObject stats = Make.Obj("STATISTICS", p, typeof(NewUpdateTimer), typeof(StatisticsManager), typeof(OnBoarding_Skill));
		Make.Obj("CLASSDATA", p).Add<CharacterClassData>().unlockManager = stats;
		Make.Obj("BANK", p, typeof(CoinBank), typeof(CollectionManager), typeof(CharacterBank));
		Sound(p);
		Make.Obj("POOL_Game", p).Add<SpawnPool>().poolName = "Game";
		Make.Obj("POOL_Assets", p).Add<SpawnPool>().poolName = "Assets";
		// the card screens spawn from it while the game scene is hidden, so it lives here
		PrefabPool.Fill(Make.Obj("PoolHelper", p).Add<PoolHelper>());
		persistence.spwnAttach = Make.Obj("SPAWNATTACH", p).transform;
		persistence.deathKeep = Make.Obj("DEATHKEEP", p).transform;

		ProgressGui.Build(p, persistence.spwnAttach.gameObject, missions, wait);
	}

	public static Camera Camera(GameObject go, bool enabled = true)
	{
		Camera cam = go.Add<Camera>();
		cam.enabled = enabled;
		return cam;
	}

	/// <summary>Placeholders for the art the code reads: one blank avatar prefab per character (4 a group).</summary>
	static void Materials(MaterialProvider m)
	{
		m.bouncyMaterial = new PhysicMaterial("bouncy");
		m.rubberMaterial = new PhysicMaterial("rubber");
		m.iceMaterial = new PhysicMaterial("ice");
		m.glitchMat = Mat("glitch");
		m.bloodMaterial = Mat("blood");
		m.avatarAtlas = Mat("avatarAtlas");
		m.fuseFlickr = Mat("fuseFlickr");
		m.cardMatAtlas = Mat("cardAtlas");
		m.cardMatAtlasGreyscale = Mat("cardAtlasGreyscale");
		m.cardMatPalette = Mat("cardPalette");
		m.cardMatPaletteGreyscale = Mat("cardPaletteGreyscale");
		m.cardMatAtlasBlack = Mat("cardAtlasBlack");
		m.cardMatPaletteBlack = Mat("cardPaletteBlack");
		m.robotBoss = PrefabBoss.Robot();
		m.tutorialCoins = EventsSetup.TutorialCoins();
		m.newRibbonPrefab = Make.Prefab("NewRibbon");
		m.newRibbonDetailPrefab = Make.Prefab("NewRibbonDetail");
		m.blood = Make.Prefab("Blood");
		m.coinsMoving = Make.Prefab("CoinsMoving");
		m.classIcons = new Sprite[Enum.GetValues(typeof(MaterialProvider.AVATARGROUPS)).Length];
		m.levels = new Sprite[4];
		m.engineSounds = new[] { Resources.Load<AudioClip>("Audio/engine01") };
		foreach (MaterialProvider.AVATARGROUPS g in Enum.GetValues(typeof(MaterialProvider.AVATARGROUPS)))
		{
			if (g == MaterialProvider.AVATARGROUPS.RANDOMWEIGHTED)
				continue;
			var list = new List<GameObject>();
			for (int i = 0; i < 4; i++)
				list.Add(Make.Prefab(g + "_" + i));
			Make.Set(m, g.ToString(), list);
		}
	}

	static Material Mat(string name) => new Material(Shader.Find("Standard")) { name = name };

	/// <summary>GOOGLEFU holds the two sheet databases, filled from the data files (one `key TAB text` a row).</summary>
	static void Localisation(Transform p)
	{
		GameObject fu = Make.Obj("GOOGLEFU", p);
		Load(fu.Add<LocalizationDB>(), "LocalizationDB.txt");
		Load(fu.Add<CharacterClassLocalizationDB>(), "CharacterClassLocalizationDB.txt");
		fu.Add<GoogleFuSingleton>();
		Make.Obj("TRANSLATION", p, typeof(TranslationManager));
	}

	static void Load(Google2uComponentBase db, string file)
	{
		foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Data", file)))
		{
			int tab = line.IndexOf('\t');
			if (tab < 0)
				continue;
			string key = line.Substring(0, tab), text = line.Substring(tab + 1);
			db.AddRowGeneric(new List<string> { key, text, text, text, text, text });
		}
	}

	/// <summary>"!SOUND": the sound effects (clips from Resources/Audio), the music and the beat sequencer.</summary>
	static void Sound(Transform p)
	{
		GameObject sound = Make.Obj("!SOUND", p, typeof(SoundManager), typeof(MusicManager));
		sound.Add<StepSequencer>().syncLoop = Resources.Load<AudioClip>("Audio/main");
	}
}
