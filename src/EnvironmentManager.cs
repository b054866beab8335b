/*
 * Drives the scene's weather theme. Each Type value indexes the parallel arrays enviroLighting,
 * enviroSkybox and enviroGeometry, whose entries supply reference values for one shared game light
 * and one shared skybox material. SetWeather clears the previous theme through HideAllWeather,
 * activates the chosen geometry and its EnviroSpawner, then tweens light colour, intensity,
 * rotation and skybox colours over changeTime, while Update keeps the fog colour following the
 * skybox's _Color2. ChangePlayerWeatherTo gathers players' picks on the start screen and settles
 * on one weather once Control.PLAYERS picks are in. ChangeWeatherTo gates every later switch.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class EnvironmentManager : MonoBehaviour {
    /// <summary>
    /// Filled lazily by Instance with the first EnvironmentManager found in the scene.
    /// </summary>
    private static EnvironmentManager _instance;

	/// <summary>
	/// enviroLighting, enviroSkybox and enviroGeometry are indexed by (int)Type, so each needs an
	/// entry at the position of every Type that can become current. The reference lights are
	/// disabled in Awake, and only their colour, intensity and rotation are copied onto gameLight.
	/// </summary>
	[Header("Game Setup")]
	public Light[] enviroLighting;
	public Material[] enviroSkybox;
	public GameObject[] enviroGeometry;
	public GameObject leftSideProps;
	public GameObject churchProps;
	public GameObject defaultClouds;
	public Material skyBox;
    public Light gameLight;
	public GameObject hellHole;
	public GameObject city;
	public GameObject roads;
	public GameObject stripes;
    public Camera gameCamera;
    /// <summary>
    /// Type names, resolved with System.Type.GetType, of components added to the game camera. The
    /// list is static, so it outlives a single manager, and Awake creates it only when it is still
    /// null.
    /// </summary>
    public static List<string> cameraFX;
	public GameObject tutorialSpawner;
	private Vector3 targetLightRotation;
	private Color targetLightColor;
	private float targetLightIntensity;
	private Color targetSkyColor1;
	private Color targetSkyColor2;
	private Color targetSkyColor3;
	public GameObject[] environmentObstacles;
	private Color myAmbientIntensity;
	/// <summary>
	/// True from the start of a weather change until the rotation tween completes; while it is set,
	/// the fog colour is copied from the skybox every frame.
	/// </summary>
	private bool fogChanging;
    private int firstWeatherCount;
    public List<Type> firstStartWeather = new List<Type>();
	public Type debugMood = Type.none;
	public	EnviroSpawner currentEnviroSpawner;
	float changeTime = 1.5f;
	/// <summary>
	/// The light rotation tween, kept so that a newer change can kill it before its OnComplete
	/// clears fogChanging.
	/// </summary>
	private Tween tween;
	public Type currentEnvironment;

	// Block
	float fogCounter;
	bool blockWeather;
	/// <summary>
	/// While true, ChangeWeatherTo ignores every request; ResetWeather still switches to sunny.
	/// </summary>
	public bool weatherblock;
	/// <summary>
	/// The integer values double as indexes into the environment arrays; none marks "no weather"
	/// and is refused by ChangeWeatherTo.
	/// </summary>
	public enum Type
	{
		sunny,
		snowy,
		eerie,
		violetDusk,
		sandy,
		city,
		arcady,
		alien,
		faith,
        glitchField,
        testBed,
        bossfight,
        bossreward,
        tutorial,
        travel,
        xpUP,

        none
	};


	// weatherSelectionStuff
	public int[] newPlayer;
    /// <summary>
    /// Records how the current weather was chosen; forceSelected also stops further picks from
    /// being recorded until PlayersDeleted resets it.
    /// </summary>
    public WeatherMode selectMode;
	/// <summary>
	/// Weather owed to the player matched through newPlayer; ChangeWeatherTo clears it.
	/// </summary>
	Type forceWeather;
	bool blockAfterNextChange;
	public enum WeatherMode
	{
		none,
		lastWeather,
		forceSelected,
		playerChange,
		randomInitial,
	};

    public static EnvironmentManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(EnvironmentManager)) as EnvironmentManager;
            }
            return _instance;
        }
    }

    public void ChangeBlock(bool mode)
    {
        weatherblock = mode;
    }
    
    /// <summary>
    /// Clears all pick state so the next ChangePlayerWeatherTo sequence starts counting from zero.
    /// </summary>
    public void PlayersDeleted() {
        firstStartWeather = new List<Type>();
        firstWeatherCount = 0;
        newPlayer = new int[2];
        selectMode = WeatherMode.none;

    }
    /// <summary>
    /// Stores the pair that later ChangePlayerWeatherTo calls compare with their avt argument to
    /// force that player's weather.
    /// </summary>
    public void ForcePlayerWeather(int[] avt)
    {
        newPlayer = avt;
    }

    /// <summary>
    /// Remembered so that a later pick round can prefer this weather when any player chooses it
    /// again.
    /// </summary>
    public void StartGame() {
        Persistence.lastStartWeather = currentEnvironment;
    }

	/// <summary>
	/// Reapplies the current shadow mode and switches the game light on whenever the manager is
	/// enabled.
	/// </summary>
	void OnEnable(){
		if (ShadowManager.Instance != null)
			SetLightsShadows (ShadowManager.Instance.shadowMode);

		gameLight.enabled = true;
        gameLight.gameObject.SetActive(true);
        
        
		
	}

	/// <summary>
	/// The reference lights are switched off and the skybox material assigned before DoDebugEnviro
	/// applies sunny instantly. gameCamera is then cached from ScenesManager, and ResetWeather
	/// rebuilds sunny through the normal tween path.
	/// </summary>
	void Awake () {
        if (cameraFX == null)
            cameraFX = new List<string>();
        newPlayer = new int[2];

        newPlayer = new int[2];
        environmentObstacles = new GameObject[0];
		gameLight.gameObject.SetActive(true);
		currentEnvironment = Type.sunny;
		foreach (Light li in enviroLighting) {
			li.enabled = false;
		}
		RenderSettings.skybox = skyBox;

		debugMood = Type.sunny;
		DoDebugEnviro ();
		gameCamera = ScenesManager.Instance.GameCamera.GetComponent<Camera>();
		ResetWeather();
        SetStartWeather();
	}

    /// <summary>
    /// Copies the colours of skybox entry 0 (sunny, the first Type) straight onto the shared
    /// material.
    /// </summary>
    void SetStartWeather(){
        skyBox.SetColor("_Color1",enviroSkybox[0].GetColor("_Color1"));
        skyBox.SetColor("_Color2",enviroSkybox[0].GetColor("_Color2"));


    }
	public void SetLightsShadows(LightShadows sMode){
		gameLight.shadows = sMode;

	}

	/// <summary>
	/// fogCounter accumulates scaled delta time in Update, and comparing it against 2 × timeScale
	/// fires the resync about every two real seconds. For example, at timeScale 0.5 the counter
	/// gains 0.5 per real second and the limit is 1. Each resync also clears the block flags.
	/// </summary>
	void DoFogUpdate(){
		if (fogCounter > ( 2f* Time.timeScale)) {
			fogCounter = 0;
			blockWeather = false;
			blockAfterNextChange = false;

            if(RenderSettings.fogColor != skyBox.GetColor("_Color2"))
			    RenderSettings.fogColor = skyBox.GetColor("_Color2");
		}
		
		if (!fogChanging)
			return;
		RenderSettings.fogColor = skyBox.GetColor("_Color2");


	}
	void Update(){
		DoFogUpdate ();
		fogCounter+= Time.deltaTime;
	}



	/// <summary>
	/// Applies debugMood through SetWeather, then writes the target light and skybox values
	/// directly so the change shows at once; the tweens keep running toward the same values.
	/// </summary>
	public void DoDebugEnviro() {
		currentEnvironment = debugMood;
		SetWeather ();
		int whichEnviro = (int)currentEnvironment;

		gameLight.color = targetLightColor;
		gameLight.intensity = targetLightIntensity;
		gameLight.transform.eulerAngles = enviroLighting[whichEnviro].transform.eulerAngles;

		targetSkyColor1 = enviroSkybox [whichEnviro].GetColor ("_Color1");
		targetSkyColor2 = enviroSkybox [whichEnviro].GetColor ("_Color2");

		skyBox.SetColor ("_Color1", targetSkyColor1);
		skyBox.SetColor ("_Color2", targetSkyColor2);

        RenderSettings.fogColor = skyBox.GetColor("_Color2");
        RenderSettings.skybox = skyBox;

		// Temporary disable editor lights
		gameLight.gameObject.SetActive (true);
		enviroLighting [whichEnviro].enabled = false;

	}


	/// <summary>
	/// In play mode the current geometry receives StartWeatherFX and DORestart(false) broadcasts.
	/// Obstacles come from its EnviroSpawner and stay an empty array when no spawner is attached.
	/// </summary>
	public void SetEnviroSpawner(){
		if(Application.isPlaying)
		{
			enviroGeometry[(int)currentEnvironment].BroadcastMessage("StartWeatherFX",SendMessageOptions.DontRequireReceiver);
            enviroGeometry[(int)currentEnvironment].BroadcastMessage("DORestart", false, SendMessageOptions.DontRequireReceiver);
		}
		
		environmentObstacles = new GameObject[0];
		currentEnviroSpawner = enviroGeometry [(int)currentEnvironment].GetComponent<EnviroSpawner> ();
		if (currentEnviroSpawner != null) {
			environmentObstacles = currentEnviroSpawner.obstacles;
		} else
			Debug.Log ("ERROR - NO ENVIROSPAWNER FOUND");
	}

	/// <summary>
	/// HideAllWeather deactivates every geometry entry, so after this call only the chosen one is
	/// active.
	/// </summary>
	void SetWeather () {


		HideAllWeather();
		int whichEnviro = (int)currentEnvironment;
		targetLightRotation = enviroLighting [whichEnviro].transform.eulerAngles;
		targetLightColor = enviroLighting[whichEnviro].color;
		targetLightIntensity = enviroLighting[whichEnviro].intensity;

		targetSkyColor1 = enviroSkybox [whichEnviro].GetColor ("_Color1");
		targetSkyColor2 = enviroSkybox [whichEnviro].GetColor ("_Color2");

		
		enviroGeometry [whichEnviro].SetActive (true);
		SetEnviroSpawner ();
		// SetUpdate(true) runs these tweens on unscaled time, so the change finishes even while
		// the game is paused or slowed; id 666 tags all weather tweens.
		gameLight.DOColor(targetLightColor,changeTime).SetUpdate(true).SetId(666);
		gameLight.DOIntensity(targetLightIntensity,changeTime).SetUpdate(true).SetId(666);


		// Killing without completing skips the old tween's OnComplete, so a superseded change does
		// not clear fogChanging.
		if(tween!=null)
			if(tween.IsActive())
				tween.Kill(false);

		tween = gameLight.transform.DORotate (enviroLighting [whichEnviro].transform.eulerAngles, changeTime).OnComplete (WeatherChangeDone).SetUpdate(true).SetId(666);
		skyBox.DOColor (targetSkyColor1, "_Color1", changeTime).SetUpdate(true).SetId(666);
		skyBox.DOColor (targetSkyColor2, "_Color2", changeTime).SetUpdate(true).SetId(666);
 
		fogChanging = true;

        if (ShadowManager.Instance != null)
            ShadowManager.Instance.SetShadows ();


	}

	void WeatherChangeDone(){
		fogChanging = false;
	}

	/// <summary>
	/// Undoes what a weather theme may have applied: camera components, shake (kept while in mode
	/// selection), glitch, cloud speed, direction and scale, and deactivated shared props.
	/// hellHole, churchProps and leftSideProps also receive DORestart(false) when they are
	/// reactivated.
	/// </summary>
	void HideAllWeather(){
		RemovedAllWeatherCameraFX ();
        if (Control.Instance != null && Control.Instance.mode != Control.State.modeSelection && _c_Shake.Instance != null) {
            _c_Shake.Instance.KillShake();
		}

        

		if (CameraGlitchHandler.Instance != null)
			CameraGlitchHandler.Instance.KillGlitch ();

		if (CloudAnimator.Instance != null) {
			CloudAnimator.Instance.baseSpeed = .5f;
			CloudAnimator.Instance.direction = -1;
			CloudAnimator.Instance.CallCloudReset ();
			CloudAnimator.Instance.CallCloudScale (1);
		}



		if (!hellHole.activeSelf) {
			hellHole.SetActive (true);
            hellHole.SendMessage("DORestart", false, SendMessageOptions.DontRequireReceiver);
		}
		if (!churchProps.activeSelf) {
			churchProps.SetActive (true);
            churchProps.SendMessage("DORestart", false, SendMessageOptions.DontRequireReceiver);
		}
		if (!leftSideProps.activeSelf) {
			leftSideProps.SetActive (true);
            leftSideProps.SendMessage("DORestart", false, SendMessageOptions.DontRequireReceiver);
		}
        if (!roads.activeSelf)
        {
            roads.SetActive(true);
        }
        if (!city.activeSelf)
        {
            city.SetActive(true);
        }
        if (!defaultClouds.activeSelf)
        {
            defaultClouds.SetActive(true);
        }
        if (!stripes.activeSelf)
        {
            stripes.SetActive(true);
        }


        foreach (GameObject go in enviroGeometry)
            go.SetActive(false);

	}

    /// <summary>
    /// Only counts while on the start screen or in mode selection. Each call raises
    /// firstWeatherCount; when the count reaches Control.PLAYERS the weather is settled, and later
    /// calls switch directly. Example with four players picking snowy, eerie, sunny, sunny: if the
    /// last start weather was eerie it is reused, otherwise one of the four entries is drawn with
    /// GRND.Range.
    /// </summary>
    public void ChangePlayerWeatherTo(Type whichWeather, int playerNumber, int[] avt)
    {
		if ((Control.Instance.mode != Control.State.startscreen)
		    && (Control.Instance.mode != Control.State.modeSelection)) {
			return;
		}

		// A nonzero newPlayer[0] marks a pending forced player. A match forces this call's weather
		// and clears the pair, so it matches only once.
		if (newPlayer [0] != 0) {
			if (newPlayer [0] == avt [0] && newPlayer [1] == avt [1]) {
				selectMode = WeatherMode.forceSelected;
				forceWeather = whichWeather;
				newPlayer = new int[2];
			}
		}

        if (selectMode != WeatherMode.forceSelected) {
            if (whichWeather != Type.none) {
                firstStartWeather.Add (whichWeather);
            } else {
                firstStartWeather.Add (Type.sunny);
            }
        }

		// Counted even when the pick is not recorded, so a forced player still completes the
		// count.
		firstWeatherCount++;

        if (firstWeatherCount == Control.PLAYERS)
        {
			if (selectMode == WeatherMode.forceSelected) {
				ChangeWeatherTo (forceWeather);
				forceWeather = Type.none;
			} else {
				
				bool shouldShowLast = false;
				for (int a = 0; a < firstStartWeather.Count; a++) {
					if (Persistence.lastStartWeather == firstStartWeather [a])
						shouldShowLast = true;
				}
				

				if (shouldShowLast) {
					selectMode = WeatherMode.lastWeather;
					ChangeWeatherTo (Persistence.lastStartWeather);
				} else {
					selectMode = WeatherMode.randomInitial;
					ChangeWeatherTo (firstStartWeather [GRND.Range (0, firstStartWeather.Count)]);
				}
			}
        }
        else if(firstWeatherCount > Control.PLAYERS)
        {
            selectMode = WeatherMode.playerChange;
			ChangeWeatherTo(whichWeather);
        }
    }

	public void ChangeWeatherTo(Type whichWeather,bool blockChange) {
		forceWeather = Type.none;
		ChangeWeatherTo (whichWeather);
	}
	
	/// <summary>
	/// Refuses none, the current weather, a current state of none and any request while
	/// weatherblock is set; only after these checks does it switch and run SetWeather.
	/// </summary>
	public void ChangeWeatherTo(Type whichWeather) {
		forceWeather = Type.none;

		if (whichWeather == Type.none)
			return;

		if (currentEnvironment == whichWeather)
			return;

		if (currentEnvironment == Type.none)
			return;

		if (weatherblock) {
            return;
        }

        currentEnvironment = whichWeather;
		SetWeather ();
	}

	/// <summary>
	/// Objects that receive "Troll" messages. ResetWeather replaces this with an empty list, so
	/// registrations do not survive a reset.
	/// </summary>
	List<GameObject> trollUpdateEnviros = new List<GameObject>();
	/// <summary>
	/// Sets sunny directly rather than through ChangeWeatherTo, so the reset works even when
	/// weatherblock is on or the weather is already sunny.
	/// </summary>
	public void ResetWeather() {
		
		forceWeather = Type.none;
		HideAllWeather();
		
		trollUpdateEnviros = new List<GameObject>();

		currentEnvironment = Type.sunny;
		blockWeather = false;
		blockAfterNextChange = false;
		SetWeather();
	}

	public void GameReady () {
        ResetWeather();
    }

	/// <summary>
	/// fx must be a type name that System.Type.GetType can resolve; it is recorded so the next
	/// HideAllWeather can destroy the component again.
	/// </summary>
	public void AddWeatherCameraFX (string fx) {
        gameCamera.gameObject.AddComponent(System.Type.GetType(fx));
        cameraFX.Add(fx);
    }

	/// <summary>
	/// Destroys every recorded component still on the camera, then starts a fresh list. Without a
	/// ScenesManager nothing is removed and the list is kept.
	/// </summary>
	void RemovedAllWeatherCameraFX () {
        if (ScenesManager.Instance == null)
            return;

        if (gameCamera == null)
            gameCamera = ScenesManager.Instance.GameCamera.GetComponent<Camera>();
        
        if (cameraFX == null)
            return;

        foreach (string str in cameraFX)
        {
            if (gameCamera.gameObject.GetComponent(System.Type.GetType(str)) != null)
                Destroy(gameCamera.gameObject.GetComponent(System.Type.GetType(str)));
        }
        cameraFX = new List<string>();
		
	}

	public void PachinkoReady () {
	}

	public void PachinkoDone () {
	}

	public void DeadUserInteraction (int whichPlayer) {
        WeatherTrolling(whichPlayer);
	}

	/// <summary>
	/// Duplicates are ignored, so an object receives one message per WeatherTrolling call.
	/// </summary>
	public void RegisterWeatherTrolling (GameObject go){
		if (!trollUpdateEnviros.Contains(go)) {
			trollUpdateEnviros.Add(go);
		}
	}

	public void UnRegisterWeatherTrolling (GameObject go){
		if (trollUpdateEnviros.Contains(go)) {
			trollUpdateEnviros.Remove(go);
		}
    }

    public void WeatherTrolling (int plr) {
        foreach (GameObject go in trollUpdateEnviros)
            go.SendMessage("Troll", plr, SendMessageOptions.DontRequireReceiver);
    }

	
}
