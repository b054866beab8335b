/*
 * Holds game-wide state in static fields and on one object kept across level loads. Awake reads
 * saved testing and jump-pad flags and derives debug, touch and autopilot state from them; Start
 * then asks NavigationFunctions to load the game unless intro mode is set. Update counts ticks,
 * toggles the debug panel and forces five-times speed while fast-forward testing is on. Other
 * methods cycle and cap the player count against the character roster and remember each player's
 * last character.
 */
using UnityEngine;
using System.Collections.Generic;
using PathologicalGames;
using System;
using UnityEngine.SceneManagement;

public class Persistence : MonoBehaviour {
	
	
	public enum ScoreType
		{
		highscoreRun,			//0
		wavesCupSingle,		//1
		cupSingle, 			//2
		wavesCupTeam,		//3
		coinCupTeam,		//4
		peopleSnatchTeam,	//5
		basketball,			//6
		wavesCupTeamFaith	//7
		};

		public enum StartMode {
		self,
		intro,
		game
		};
		
		public enum StatusType {
		none,
		roundOver,
		gameOver
		};
		
	public static bool RESETSCORES = false;
	public static int[] TEAMSCORE = new int[2];
	public static int[] PLAYERSCORE = new int[8];
	
	//The place where objects are parented to
	public static Transform SPAWNATTACH;
	public Transform spwnAttach;
	
	public static bool INSTANTRESTART;
	public static int LASTELECTEDPLAYERNUMBER;
	public static int LOADSTATE;
	
	public static bool SHOWINTROHELP;
	public static bool JUMPPADS;
	
	//Set true to run the game fast-forwarded on autopilot for testing
	public static bool FASTFFORWARDTESTING;
	
	public ScoreType scoreMode;
	
	public static bool TOUCHDEVICE;
	public bool originalTouchRead;
	
	/// <summary>
	/// Filled by AddSpawn; both lists share an index, so a destroyed transform can still be named.
	/// </summary>
	public static List<Transform> spawnControl = new List<Transform>();
	public static List<String> spawnControlNames = new List<String>();
	
	public static bool AUTOPILOT;
	
	public List<int[]> selectedCharacters;
	public List<int[]> lastCharacters;
	
	public static StartMode AutoLoadGame;
	
	public static bool useNewPlayerOnStart;
	public static int wavesBeatenLastRun;
	
	public bool SpawnDebug = true;
	
	public static EnvironmentManager.Type lastStartWeather;
	
	public static List<String> commentsQueue;
	
	public static int TICKS;
	
	public static bool DEBUGON;
	
	public Transform deathKeep;
	public static Transform DEATHKEEP;
		
	public static StatusType roundEndStatus;
	
	public static bool CHARSELECTMODE;
		
	private static Persistence _instance;
	public static Persistence Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = GameObject.FindObjectOfType(typeof(Persistence)) as Persistence;
			}
			return _instance;
		}
	}
	
	void Update(){
		TICKS++;

		//Debug system window
        if (Input.GetKeyDown(KeyCode.D) && DEBUGON) {
            if (SRDebug.Instance.IsDebugPanelVisible)
            {
                SRDebug.Instance.HideDebugPanel();
            }
            else
            {
                SRDebug.Instance.ShowDebugPanel(false);
            }
        }	

		
		// Runs every frame, so while testing is on it overrides any other time scale, including
		// the 1.0 set by a reload.
		if( FASTFFORWARDTESTING ){
			SetTimeScales(5.0f);
		}
        // Uses scaled frame time, so it grows five times as fast during fast-forward testing.
        StatisticsManager.secondsPassed += Time.deltaTime;
	}
	
	private int[] playerNumbers = new int[3]{8,4,2};
	public static void SafePoolDestroy( GameObject toKill ){
		
		// With fewer than two pools the despawning is skipped; otherwise every transform under
		// toKill, itself included, that either pool holds is despawned before the object is
		// destroyed.
		if ( PathologicalGames.PoolManager.Pools.Count >= 2) {
            allChildren = toKill.GetComponentsInChildren<Transform>();
            foreach (Transform child in allChildren) {
        	    if ( PathologicalGames.PoolManager.Pools["Assets"].CheckInstance( child )) {	
        	    	PathologicalGames.PoolManager.Pools["Assets"].Despawn(child);
        	    }
        	    if ( PathologicalGames.PoolManager.Pools["Game"].CheckInstance( child )) {	
        	    	PathologicalGames.PoolManager.Pools["Game"].Despawn(child);
        	    }
            }
        }
    	Destroy(toKill);
	}
	
	public static void AddSpawn(Transform trns){
		spawnControlNames.Add( trns.name );
		spawnControl.Add(trns);
	}
	
	void Pools( string whichPool ){

		for (int a = 0; a < spawnControl.Count; a++) {
			if (spawnControl[a] == null) {
				Debug.Log("MISSING " + spawnControlNames[a]);
			}
		}
	}
	
	public static Transform[] allChildren;
	
	public void SetTimeScales( float whichScale ) {
	
		float defaultFixedTime = 0.02f;
		
		Time.timeScale = whichScale;
		
		// Keeps physics steps per real second fixed: scale 5 gives 0.1, so 50 steps still happen
		// each real second.
		Time.fixedDeltaTime = Time.timeScale * defaultFixedTime;
	}
	
	void Awake() {
		
		CHARSELECTMODE = false;
		
		DEATHKEEP = deathKeep;
		
		if( Application.platform == RuntimePlatform.WindowsEditor ){
			DEBUGON = true;
		}else{
			DEBUGON = false;
		}

		//STATUS IS 'AWAKE'
		LOADSTATE = 0;
		
		SPAWNATTACH = spwnAttach;
		
		FASTFFORWARDTESTING = PlayerPrefsX.GetBool( "FFTESTING", false );
		// Cleared before SetFFTesting so that a saved testing flag turns autopilot and instant
		// restart back on.
		AUTOPILOT = false;
		INSTANTRESTART = false;

		JUMPPADS = PlayerPrefsX.GetBool( "JUMPPADS", false );

		SetFFTesting();

		// Jump pads force the debug keys on here and the touch flag off further down.
		if( JUMPPADS ){
			
			DEBUGON = true;
			
		}

		//Sets the right settings for cheater class
		CHEATER.Instance.SetJumpPads();
		ClearCommentsQueue();
		
		TICKS = 0;
		wavesBeatenLastRun = -1;
	
		SHOWINTROHELP = true;
		useNewPlayerOnStart = false;
		
		gameObject.name = "PROGRESS";
		
		// Keeps this object alive across the non-additive LoadLevel in
		// NavigationFunctions.LoadGame.
		DontDestroyOnLoad(gameObject);
		Application.targetFrameRate = 60;
		
		selectedCharacters = new List<int[]>();
		
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WP8Player ) {
			TOUCHDEVICE = true;
			OptionsManager.max4PlayersOnMobile = true;
		}else{
			TOUCHDEVICE = false;
		}
		
		if( JUMPPADS ){
			TOUCHDEVICE = false;
		}

		// Gives lastCharacters eight two-value slots, so player indices 0 to 7 are valid.
		DeleteLastCharacters();
	}
	
	public void ToggleFFTesting(){
		if( FASTFFORWARDTESTING )
			FASTFFORWARDTESTING = false;
		else
			FASTFFORWARDTESTING = true;
		
		PlayerPrefsX.SetBool("FFTESTING",FASTFFORWARDTESTING);
		SetFFTesting();
		// Switched off, what switching on started ends: autopilot, instant restart, time scale five.
		if( !FASTFFORWARDTESTING ){
			if( AUTOPILOT ){
				CHEATER.Instance.ToggleAutopilot();
			}
			INSTANTRESTART = false;
			SetTimeScales(Control.GameTime);
		}
	}
	
	public void SetFFTesting(){
		// Only switches things on; the autopilot is toggled just when it is off, because
		// ToggleAutopilot flips it.
		if( FASTFFORWARDTESTING ){
			if( !AUTOPILOT ){
				CHEATER.Instance.ToggleAutopilot();
			}
			INSTANTRESTART = true;
		}
	}
		
	public void ScreenOrientations () {
		Screen.autorotateToPortrait 				= true;
		Screen.autorotateToPortraitUpsideDown 	= true;
		Screen.autorotateToLandscapeLeft 			= true;
		Screen.autorotateToLandscapeRight 		= true;
		Screen.orientation 						= ScreenOrientation.AutoRotation;
	}

	public void ClearCommentsQueue(){
		commentsQueue = new List<String>();
	}
	
	void Start(){
		
		UM_SocialManager.InitGameServices();

		// The default StartMode is self, so unless intro mode is chosen the game loads at once.
		if( AutoLoadGame != StartMode.intro ){
			NavigationFunctions.Instance.LoadGame();
		}
	}
	
	public void ControlTogglePlayers(){
		
		// Cycles 2, 4, 8, 2; a count the roster can't fill, or 8 on a touch device limited to
		// four, drops back to 2: with 6 characters, 4 becomes 8 and then 2. Other values stay
		// unchanged.
		if( Control.PLAYERS == 2 ){ Control.PLAYERS = 4;
			if(Control.PLAYERS > CharacterClassData.Instance.totalCharacters){
				Control.PLAYERS = 2;
			}
		}
		else if( Control.PLAYERS == 4 ){ Control.PLAYERS = 8;
			if(OptionsManager.max4PlayersOnMobile && TOUCHDEVICE ) {
				Control.PLAYERS = 2;
			}
			if(CharacterClassData.Instance.totalCharacters < Control.PLAYERS){
				Control.PLAYERS = 2;
			}
		}
		else if( Control.PLAYERS == 8 ){ Control.PLAYERS = 2;
		}
		
		LASTELECTEDPLAYERNUMBER = Control.PLAYERS;
	}
	
	public void LimitPlayers(){
		// Steps down one level at a time and both checks run in turn: with 3 characters, 8 becomes
		// 4 and then 2.
		if(Control.PLAYERS == 8 )  {  if(Control.PLAYERS > CharacterClassData.Instance.totalCharacters){
				Control.PLAYERS = 4;
			}
		}
		if( Control.PLAYERS == 4 ){  if(Control.PLAYERS > CharacterClassData.Instance.totalCharacters){
				Control.PLAYERS = 2;
			}
		}		
		
		LASTELECTEDPLAYERNUMBER = Control.PLAYERS;
	}
	
	public static bool internetReachable {
 		get { return ProbeConnection(); }
	}

	public static bool ProbeConnection()
	{
  		// Reads only the device's reachability state; any state other than NotReachable counts as
  		// online, and no request is made.
  		if (Application.internetReachability == NetworkReachability.NotReachable)
  		{
    		return false;
  		}
  		else
  		{
    		return true;
  		}
	}
	
	private bool reShuffle;
	public void ReshuffleNeeded(){
		reShuffle = true;
	}
	public bool CheckForReshuffle(){
		// Read-and-clear: returns true once after any number of ReshuffleNeeded calls.
		bool ret = reShuffle;
		reShuffle = false;
		return ret;
	}	
		
	public void GameLoaded(){
		CHARSELECTMODE = false;
		GameCharacterSelectionManager.SELECTINGCHARACTER = 0;
	}
	
	public void PlayerSettings(){
		
		// Zero or less means no count has been chosen yet, so a default by device is picked and
		// then capped.
		if( LASTELECTEDPLAYERNUMBER <= 0 ){
		
			if( Control.TOUCHDEVICE ) {
				Control.PLAYERS = 2;
			} else {
				 if( JUMPPADS ){
					Control.PLAYERS = 8;
				}else{
					Control.PLAYERS = 4;
				}
			}
			LimitPlayers();
		}else{
			Control.PLAYERS = LASTELECTEDPLAYERNUMBER;
		}
	}
	

	public int[] GetMyLastCharacter( int playerNum ){
		// Returns a new array, so changing it leaves the stored slot unchanged.
		int[] gotArr = new int[2];
		gotArr[0] = lastCharacters[playerNum][0];//avatarNum;
		gotArr[1] = lastCharacters[playerNum][1];//characterNum;
		return gotArr;
	}

	public void SetLastCharacter(int[] avt, int playerNum ){
		// Copies into the existing slot; avt needs at least two entries and playerNum must be 0 to
		// 7.
		lastCharacters[playerNum][0] = avt[0];//avatarNum;
		lastCharacters[playerNum][1] = avt[1];//characterNum;
	}
	
	public void DeleteLastCharacters(){
		
		lastCharacters = new List<int[]>();
		for (int j = 0; j < 8; j++) {
			int[] avatarArray = new int[2];
			lastCharacters.Add(avatarArray);
		}
	}
	
	Material currSkybox; 
	Color colA;
	public void DoFogColor(){
	    currSkybox = RenderSettings.skybox;
	    // Fog takes the skybox material's _Color2 value.
	    colA = currSkybox.GetColor("_Color2");
	    RenderSettings.fogColor = colA;
	}
}
