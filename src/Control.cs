/*
 * Runs one game session as a scene singleton that moves between start screen, gameplay and game
 * over. It ties together the wave counter, the scroll speed, the player slots and the revive flow.
 * Awake sets up shared static state; if there is no Persistence instance, it loads the Progress
 * scene and removes itself instead. BackToGame runs StartSetup once, which adds the GameMode
 * component chosen by the score mode. StartGame clears the slots and calls StartWaves, and each
 * finished wave element calls EndWave, which starts the next wave when the open count reaches
 * zero. RemovePlayer moves dead players into diedPlayers and hands the last death to the game
 * mode.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using System;
using System.Linq;

using CodeStage.AntiCheat.ObscuredTypes;

public class Control : MonoBehaviour {
	/// <summary>
	/// Current phase. Update, FixedUpdate, input handling and most entry points branch on it, and
	/// gameover makes EndWave, StartWaves and Collected return early.
	/// </summary>
	public enum State {nothing, startscreen, gameplay, gameover, modeSelection};
	private bool initialised = false;
	public static float GameTime;
	public static bool TOUCHDEVICE = false;
	
	/// <summary>
	/// Number of player slots. Team checks split the slots at PLAYERS/2, so with 4 players slots 0
	/// and 1 form team 0 and slots 2 and 3 form team 1.
	/// </summary>
	public static int PLAYERS;
	public State mode;
	/// <summary>
	/// One entry per slot: -1 for a slot with no living player and 1 for a living one. Awake and
	/// StartGame reset it to eight free slots.
	/// </summary>
	public int[] playersInGame;
	
	public int currentPlayers = 0;
	
	public GameObject lastPlayer;
	
	public GameObject mainSpawner; 
	
	/// <summary>
	/// Plain copy of obscuredWave, reassigned after every change so other code can read the wave
	/// number directly.
	/// </summary>
	public static int wave;
	public static ObscuredInt obscuredWave;

	/// <summary>
	/// Count of elements still open in the current wave. RegisterWave raises it, EndWave lowers it,
	/// and the wave finishes when it reaches zero.
	/// </summary>
	public int waveElements;
	
	private string[] helpText;
	public bool newHiScore;
	public int oldHighscoreGlitchfield;
	
	public bool newHiScoreInGame;
	public int oldHighscore = 0;
	/// <summary>
	/// Record this run is compared against in EndWave. StartGame picks either the normal record or
	/// the glitchfield record.
	/// </summary>
	public int checkHighScore = 0;
	
	private int totalWavesAllPlayers;
	
	public int roundWinner = -1;
	public int gameWinner = -1;
	public string unlockStatusText = string.Empty;
	
	/// <summary>
	/// Multiplier applied to WAVESPEED. Any value other than 1 also makes PoliceUpdate show the
	/// police icon.
	/// </summary>
	public float SpeedReductionFactor = 1.0f;
	public bool autoNextRound;
	
	public bool stopOverride = false;
	public bool shakeOverride = false;
	public Persistence.ScoreType scoreMode;
	public int wavesBeaten = 0;
	public int realWavesJumped = 0;
	public GameMode gameMode;
	
	private bool isSetup = false;

	public List<PlayerIdentifier> diedPlayers;
	
	public bool incidentHappened = false;
	public bool incidentSpawnWaiting = false;
	
	private bool doHelp = true;
	
	/// <summary>
	/// Seconds since StartGame. Update only advances it while it is above -1 and the game is not
	/// over.
	/// </summary>
	public float waveTime = -1;
	/// <summary>
	/// Drawn in Awake and used to seed UnityEngine.Random in StartGame.
	/// </summary>
	public int spawnSeed = 1000;
	public int waveIncrement = 1;
	private UpdateTimer updater;

	/// <summary>
	/// Minimum scroll speed. Update restores it from baseSpeedVal every frame, because game over
	/// sets its x to zero.
	/// </summary>
	public static Vector3 baseSpeed = new Vector3(20,0,0);
	private Vector3 baseSpeedVal = new Vector3(20,0,0);
	public static Vector3 WAVESPEED;
	public static Vector3 REALSPEED;
	
	public bool spawnOverride = false;

	public bool waveAnnounce = false;
	public int pureWave;
	public int linearWaves;
	
	private LastWordsBubble.Reason lastWordsOccasion;
	
	/// <summary>
	/// Finds the scene's Control on first use and caches it in _instance.
	/// </summary>
	public static Control Instance
	{
		get
		{
			if (_instance==null)
			{
				_instance = FindObjectOfType(typeof(Control)) as Control;
			}
			return _instance;
		}
	}
	
	private static Control _instance;
	
	public static ObscuredBool tutorialRun = false;
	
	public static void SetGameGravity() {
		Physics.gravity = new Vector3(0,-68,0);
	}

	private bool newGameInitialised = false;

	public void SetModeSelection(bool which) {
		if (which) {
			mode = State.modeSelection;
		} else {
			mode = State.startscreen;
		}
	}
	/// <summary>
	/// Without a Persistence instance nothing else can run. The scene is therefore swapped for
	/// Progress and the component destroyed before initialised is set, which keeps Update,
	/// FixedUpdate and WaveSpeedUpdate idle.
	/// </summary>
	void Awake () {

		baseSpeed = baseSpeedVal;
		
		isWaitingContinue = false;
		
		tutorialRun = false;
		
		if (Persistence.Instance == null) {
			Persistence.AutoLoadGame = Persistence.StartMode.game;
			Application.LoadLevel("Progress")	;
			Destroy(this);
			return;
		}
		
		GuiWaveAnnounce.blockWaveAnnounce = false;
		SetWaveAnnounce(true);

		spawnSeed = UnityEngine.Random.Range(0,99999);
		mainSpawner = Spawner.Instance.gameObject;
		mainSpawner.SetActive(true);
		oldHighscore = StatisticsManager.statsObject.highestWaveScore;
		oldHighscoreGlitchfield = StatisticsManager.statsObject.highestWaveScoreGlitchfield;



		updater = GetComponent<UpdateTimer>();
		ChangeTimeScale(1);
		
		ScenesManager.Instance.gameScene = gameObject;
		ScenesManager.Instance.GUIScenes[(int)ScenesManager.GScenes.game] = gameObject;
		
		initialised = true;		
		
		playersInGame = new int[]{-1,-1,-1,-1,-1,-1,-1,-1};
		diedPlayers = new List<PlayerIdentifier>();

		WAVESPEED = baseSpeed;

		mode = State.startscreen;
		
		// just to make sure it is 0 
		obscuredWave = 0;
		wave = obscuredWave;
		roundWinner = -1;
		gameWinner = -1;
		
		TOUCHDEVICE = Persistence.TOUCHDEVICE;

		// When Persistence reports originalTouchRead, CHEATER.FORCETOUCH overrides the platform
		// touch flag.
		if (Persistence.Instance.originalTouchRead) {
			TOUCHDEVICE = CHEATER.FORCETOUCH;	
		}
		
		Persistence.Instance.PlayerSettings();
		
		EnvironmentManager.Instance.GameReady();
		ScenesManager.Instance.GameReady();
		
		MusicPitching();
		Persistence.Instance.ScreenOrientations();
		AnalyticsManager.Instance.SessionStart();
		MissionManager.Instance.RoundRefresh();
		
	}
	

	
	/// <summary>
	/// Start this everything needs to be initialised .
	/// </summary>
	private void StartSetup() {
		if (initialised == false) {
			return;
		}
		
		isSetup = true;
		
		ScreenOrientationManager.GameLoaded();
		
		// just to make sure it is 0 
		obscuredWave = 0;
		wave = obscuredWave;
		
		WaveUnlocks.Instance.CheckForInitUnlock();
		
		SetGameMode();
		
		MyEveryplayManager.Instance.StartControl();
		
		newGameInitialised = true;
		
		SetScoreModeMessage();
				
		if (Persistence.INSTANTRESTART) {
			StartGame();
		}
		
	}

	public void ClearGameModes() {
		if (gameMode != null) {
			gameMode.CleanUp();
		}
	}
	
	public void SetWaveAnnounce(bool announce) {
		waveAnnounce = announce;
	}
	
	
	public void UnpauseGame() {
		ChangeTimeScale(GameTime);
	}

	// this sets the scoremode - either a temporary setting or a persistent one
	public void SetGameMode() {
		
		// first clear old game mode script
		if (gameMode != null) {
			ClearGameModes();
			
			Destroy(gameMode);
		}
		
		
		// Adds the component class named GameMode_ plus the score mode's enum name, so every score
		// mode needs a class with that name. Any previous mode is cleaned up and destroyed first.
		gameMode = this.gameObject.AddComponent(Type.GetType("GameMode_"+Persistence.Instance.scoreMode.ToString())) as GameMode;
		scoreMode = Persistence.Instance.scoreMode;
		gameMode.RefreshModeSettings();
	}
	
	public void SetScoreModeMessage() {
		// update false indication
		if (gameMode != null) {
			gameMode.RefreshModeSettings();
		}
	}
	
	

	
	/// <summary>
	/// Resets the scores for a new start of the game.
	/// </summary>
	public void ResetScores() {
		Persistence.roundEndStatus = Persistence.StatusType.none;
		gameWinner = -1;
		roundWinner = -1;
		Persistence.TEAMSCORE = new int[] {0,0};
		Persistence.PLAYERSCORE = new int[] {0,0,0,0,0,0,0,0};
	}
	
	public void ControlTogglePlayers() {
		Persistence.Instance.ControlTogglePlayers();
		gameMode.RespawnPlayers();
		gameMode.RefreshModeSettings();
	}
	
	public void ToggleScoreMode() {
		
	}
	
	/// <summary>
	/// Only acts on the start screen after setup. LimitPlayers may change PLAYERS, and a changed
	/// count or a reshuffle makes the game mode respawn the players before the avatar lists are
	/// rescanned. It also triggers the one-time StartSetup.
	/// </summary>
	public void BackToGame() {

		if (newGameInitialised && Instance.mode == Control.State.startscreen) {
			
			if (ScenesManager.Instance.currentScene == ScenesManager.GScenes.game) {

				int oldPlayerCount = Control.PLAYERS;
				Persistence.Instance.LimitPlayers();
				
				if (oldPlayerCount != Control.PLAYERS) {
					Persistence.useNewPlayerOnStart = true;
				}

				if (Persistence.Instance.CheckForReshuffle()) {
					Persistence.useNewPlayerOnStart = true;
				}
				
				if (Persistence.useNewPlayerOnStart) {
					gameMode.RespawnPlayers();
				} 				
			}
			
			
			
			CreatePlayers.Instance.TellRescan();
		}
		
		if (isSetup == false) {
			StartSetup();
		}
		
	}
	

	
	/// <summary>
	/// Spacing is recomputed for the possibly changed PLAYERS before the new row is spawned, so the
	/// offsets must come first.
	/// </summary>
	public void RespawnPlayers() {
		 		
		Persistence.Instance.LimitPlayers();
		CreatePlayers.Instance.StartDeletePlayers();
		CreatePlayers.Instance.PlayerPositionOffsets();
		CreatePlayers.Instance.SpawnPlayers();

	}
	
	public void DeletePlayers() {
		currentPlayers = 0;
	}
	

	
	/// <summary>
	/// Shuffles in place and returns the same list. Step i swaps item i with a random item between
	/// i and N-1; for example, with N = 4 and i = 1, r = 1 + floor(d × 3), which lies in 1..3.
	/// </summary>
	public static List<PlayerIdentifier> ListShuffle(List<PlayerIdentifier> aList) {
		System.Random rand = new System.Random();
		
		int N = aList.Count;
		for (int i = 0; i < N; i++) {
			int r = i + (int)(rand.NextDouble() * (N - i));
			
			PlayerIdentifier swap = aList[r];
			aList[r] = aList[i];
			aList[i] = swap;
		}
		
		return aList;
	}
	

	
	/// <summary>
	/// Takes a dead player out of diedPlayers and returns it, or returns null if diedPlayers is
	/// empty. Without teams, any dead player may be chosen. With teams, the list is shuffled and
	/// the first dead player on the same half of the slots as whichPlayer is taken, so the result
	/// is also null when no teammate has died.
	/// </summary>
	public PlayerIdentifier ResurrectRandom(int whichPlayer) {
		if (diedPlayers.Count > 0) {
			// no team mode
			if (gameMode.teamMode == false) {
				int which = GRND.Range(0,diedPlayers.Count);
				PlayerIdentifier pm = diedPlayers[which];
				diedPlayers.Remove(pm);
				return pm;
			} else {
				diedPlayers = ListShuffle(diedPlayers);
				int length = diedPlayers.Count;
				for (int i = 0; i < length; i++) {
					if (diedPlayers[i].myPlayerNum < Control.PLAYERS/2 && whichPlayer < Control.PLAYERS/2 || diedPlayers[i].myPlayerNum >= Control.PLAYERS/2 && whichPlayer >= Control.PLAYERS/2 ) {
						PlayerIdentifier pm = diedPlayers[i];
						diedPlayers.Remove(pm);
						diedPlayers.Remove(pm);
						return pm;
					}
				}
			}
		}
		return null;
	}

	
	/// <summary>
	/// Drops every diedPlayers entry for the slot and then frees the slot. It returns false if the
	/// slot was already free, which RemovePlayer uses to avoid counting one death twice.
	/// </summary>
	public bool RemovePlayerFromIngameList(int plr) {
		// remove old dead players, just to make sure, that it is right like this 
		for (int i = diedPlayers.Count-1; i >= 0; i--) {
			if (diedPlayers[i] != null && diedPlayers[i].myPlayerNum == plr) {
				PlayerIdentifier pm = diedPlayers[i];
				diedPlayers.Remove(pm);
			}
		}
		
		if (playersInGame[plr] != -1) {
			playersInGame[plr] = -1;
			
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Only a free slot raises currentPlayers, so adding the same slot twice counts it once.
	/// </summary>
	public void AddPlayer(int plr) {
		if (playersInGame[plr] == -1) {
			currentPlayers++;
			playersInGame[plr] = 1;
		}

	} 
	
	private void IntroHelp() {
		
		
	}
	
	
	public void AutoRestart() {
		NavigationFunctions.Instance.ResultRestart();
	}

	private void WaveSpeedDebug() {
		
		
	}
	
	public int GetRandomActivePlayer() {
		return GetRandomActivePlayer(-1);
	}
	
	/// <summary>
	/// A team of -1 means any slot, 0 the lower half and any other value the upper half. It returns
	/// -1 when no living player fits. On the start screen, slots are not consulted and a random
	/// slot below PLAYERS is returned.
	/// </summary>
	public int GetRandomActivePlayer(int team) {
		if (mode != State.startscreen) {
			tempPlayers = new List<int>();

			for (int i = 0; i < playersInGame.Length; i++) {

				if (playersInGame[i]  == 1) {
					if (team == -1) {
						tempPlayers.Add(i);
					} else if (team == 0) {
						if (i < Control.PLAYERS/2) {
							tempPlayers.Add(i);	
						}
					} else {
						if (i >= Control.PLAYERS/2) {
							tempPlayers.Add(i);	
						}
					}
					
				}
			}         
			if (tempPlayers.Count == 0) {
				// none avail
				return -1;
			}
			else {
				return tempPlayers[GRND.Range(0,tempPlayers.Count)];
			}
		} else {
			// we are at start, return a random
			return GRND.Range(0,Control.PLAYERS);
		}
		
	}
	
	private List<int> tempPlayers;
	private int helpCycleNum = -1;

	
	

	/// <summary>
	/// Builds WAVESPEED.x from three pieces joined at waves 30, 90 and 180, then scales the vector
	/// by SpeedReductionFactor and raises x to at least baseSpeed.x. For example, wave 60 falls in
	/// the middle piece and gives 150 if Remap interpolates linearly; wave 90 also uses the middle
	/// piece.
	/// </summary>
	private void WaveSpeedUpdate() {

		if (!initialised) {
			return;
		}

		wave = obscuredWave;
		
		if (wave <= waveEnd1) {
			WAVESPEED.x = MathHelp.Remap(wave,0,waveEnd1,speedEnd0,speedEnd1);
		} else if (wave > waveEnd2) {
			WAVESPEED.x = MathHelp.Remap(wave,waveEnd2,waveEnd3,speedEnd2,speedEnd3);			
		} else {
			WAVESPEED.x = MathHelp.Remap(wave,waveEnd1,waveEnd2,speedEnd1,speedEnd2);
		}
		
		WAVESPEED *= Instance.SpeedReductionFactor;		
		
		PoliceUpdate();

		if (WAVESPEED.x < baseSpeed.x) {
			WAVESPEED.x = baseSpeed.x;
		}
	}
	
	/// <summary>
	/// Breakpoints of the speed curve: speedEndN is the speed at waveEndN, and wave 0 maps to
	/// speedEnd0.
	/// </summary>
	private float speedEnd0 = 20;
	private float speedEnd1 = 120;
	private float speedEnd2 = 180;
	private float speedEnd3 = 220;
	private int waveEnd1 = 30;
	private int waveEnd2 = 90;
	private int waveEnd3 = 180;

	private int[] borrowedAvatars = new int[8];
	
	/// <summary>
	/// Each call adds one element that EndWave must see close before the wave counts as finished.
	/// </summary>
	public void RegisterWave() {
		waveElements++;
	}
	
	
	public void AddWaves(int howMany) {
		obscuredWave += howMany;
		wave = obscuredWave;
		WaveSpeedUpdate();
	}
	
	/// <summary>
	/// Unlike AddWaves, this also checks for the next wave unlock.
	/// </summary>
	public void SetWave(int howMany) {
		obscuredWave = howMany;
		wave = obscuredWave;
		WaveSpeedUpdate();
		WaveUnlocks.Instance.CheckForNextUnlock();
	}
	
	public void DoIncident() {
		incidentHappened = true;
	}
	
	/// <summary>
	/// If EndWave deferred the next wave while the incident ran, that wave starts now.
	/// </summary>
	public void EndIncident() {
		incidentHappened = false;
		IncidentManager.Instance.IncidentEnd();
		if (incidentSpawnWaiting) {
			StartWaves();
		}
	}

	private void CheckUnlocks() {
		UnlockModule_Base[] unlockModules = StatisticsManager.Instance.gameObject.GetComponentsInChildren<UnlockModule_Base>();
		
		foreach (UnlockModule_Base unlockModule in unlockModules) {
			unlockModule.WaveDone();
		}
	}
	
	/// <summary>
	/// Leaves exactly one open element, so the following EndWave finishes the wave at once.
	/// </summary>
	public void ForceEndWave() {
		waveElements = 1;
		EndWave();
	}
	
	/// <summary>
	/// Each call closes one element. The call that brings waveElements to zero records the wave as
	/// beaten, despawns it, lets the game mode and unlock modules react, then starts the next wave,
	/// or defers it while an incident runs. Calls when the count is already zero, or after game
	/// over, do nothing.
	/// </summary>
	public void EndWave() {          // THIS IS THE IMPORTANT STUFF!!!!!
		if (mode == State.gameover) {
			return;
		}
		
		// only execute if this is really the last wave to end

		if (waveElements > 0) {
			waveElements--;
			if (waveElements <= 0) {
				
				// Each finished wave adds the number of living players, so a wave cleared by 3
				// players adds 3.
				totalWavesAllPlayers += currentPlayers;
				
				SnailSignManager.Instance.SetSnailSign(false);
				// okay this is it.

				
				
				wavesBeaten = obscuredWave;
				if (wavesBeaten > checkHighScore) {
					// new highscore - wave is not realwave
					gameMode.NewHighScore();
				}

				realWavesJumped++;
				
				Spawner.Instance.DespawnCurrentWave();
				
				gameMode.EndWaveCheck();
				CheckUnlocks();
				if (!incidentHappened) {
					StartWaves();
				} else {
					incidentSpawnWaiting = true;
				}
				
				Persistence.SPAWNATTACH.BroadcastMessage("ReviveDone", SendMessageOptions.DontRequireReceiver);
			}
		}
		
	}
 
	/// <summary>
	/// Sets the music pitch to 1 + Remap(wave, 1, 40, 0, 0.7), treating wave 0 as wave 1. Slow
	/// spawn mode always uses the wave-1 value.
	/// </summary>
	private void MusicPitching() {
		
		int whichWave = wave;
		if (whichWave == 0) {
			whichWave = 1;
		}
		
		float pitch;
		if (Spawner.Instance.currentSpawnMode ==  Spawner.SpawnMode.slow) {
			pitch = 1 + MathHelp.Remap(1,1,40,0,0.7f);
		} else {
			pitch = 1 + MathHelp.Remap(whichWave,1,40,0,0.7f);
		}
		
		MusicManager.Instance.SetPitch(pitch);
	}
	
	
	private bool policeSlowdown = false;
	
	/// <summary>
	/// Resets the element counter before the spawner runs, so the new wave's elements count up from
	/// zero. The wave number then rises by waveIncrement, or by a GRND.Range(1,4) step under the
	/// wonkyWaves powerup, and music and speed follow the new number.
	/// </summary>
	private void StartWaves() {
		if (mode == State.gameover) {
			return;	
		}
		
		gameMode.StartWaves();
		pureWave++;
		waveElements = 0;

		WaveUnlocks.Instance.CheckForNextUnlock();

		if (Spawner.Instance != null) {
			Spawner.Instance.SpawnNow();
		}
		
		linearWaves++;

		
		incidentSpawnWaiting = false;
		
		SoundManager.Instance.BeatPlay("unlock03");
		
		if (PowerupManager.CURRENTPOWERUP == PowerupManager.PowerUpType.wonkyWaves && waveIncrement != 0) {
			Debug.Log("ONLINE MULTIPLAYER RELEVANT");
			AddWaves(GRND.Range(1,4));
		} else {
			AddWaves(waveIncrement);
		}
		
		
		MusicPitching();
		WaveSpeedUpdate();
		

	} 
	
	public void ButtonStartGame() 	{
		if (mode == State.startscreen ) {
			StartGame();
		}
		if (mode == State.gameover) {
			AutoRestart();
		}
	}
	
	/// <summary>
	/// Order matters here. The record to beat and the random seed are fixed before the stats and
	/// environment start, the slots are cleared before the StartGame broadcast, and StartWaves runs
	/// before the game mode's own StartGame.
	/// </summary>
	public void StartGame() {
		GameCharacterSelectionManager.Instance.DisableCharacterSelectionMode();
		
		XPLevelManager.Instance.StartGame();
		NavigationFunctions.Instance.GameStart();
		
		Persistence.roundEndStatus = Persistence.StatusType.none;
		
		if (EnvironmentManager.Instance.currentEnvironment == EnvironmentManager.Type.glitchField) {
			// select glitchfield highscore
			checkHighScore = oldHighscoreGlitchfield;	
		} else {
			checkHighScore = oldHighscore;	
		}
		
		
		// Reseeds Unity's random generator with the value drawn in Awake.
		UnityEngine.Random.seed = spawnSeed;
		StatisticsManager.Instance.StartGame();
		EnvironmentManager.Instance.StartGame();
		
		waveTime = 0;
		
		Persistence.INSTANTRESTART = false;
		doHelp = false;
		GUIMessenger.Instance.ShowMessage("",0.1f);
		
		mode = State.gameplay;
		playersInGame = new int[]{-1,-1,-1,-1,-1,-1,-1,-1};
		currentPlayers = 0;
		

		Persistence.SPAWNATTACH.BroadcastMessage("EarlyStartGame", SendMessageOptions.DontRequireReceiver);
		Persistence.SPAWNATTACH.BroadcastMessage("StartGame", SendMessageOptions.DontRequireReceiver);
		

		WaveUnlocks.Instance.CheckForInitUnlock();
		
		SoundManager.Instance.BeatPlay("_gameOver");
		
		StartWaves();
		gameMode.StartGame();
		LastWordsBubble.Instance.StartGame();
		
		MyEveryplayManager.Instance.StartGame();
	}
	

	void FixedUpdate () {
		
		if (!initialised) {
			return;	
		}
		
		
		// Speed keeps following the wave until game over; stopOverride keeps it updating even
		// then.
		if (mode != State.gameover || stopOverride) {
			WaveSpeedUpdate();
		}
	}

	
	/// <summary>
	/// Switches the police icon only when the slowdown state changes, as tracked in policeSlowdown,
	/// so SetActive is not called on every physics step.
	/// </summary>
	private void PoliceUpdate() {
		if (!initialised) {
			return;	
		}

		if (GUIGame.Instance == null) {
			return;	
		}
		
		if (Instance.SpeedReductionFactor != 1) {
			if (policeSlowdown == false) {
				policeSlowdown = true;
				GUIGame.Instance.policeIcon.SetActive(true);
			}
		} else {
			if (policeSlowdown) {
				policeSlowdown = false;
				GUIGame.Instance.policeIcon.SetActive(false);
			}
			
		}
		
	}
	/// <summary>
	/// Set once the continue choice is resolved either way; after that, SkipContinue does nothing.
	/// </summary>
	private bool continueDone = false;
	
	public bool continueChosen = false;
	public bool bossFightRevive = false;
	public bool isWaitingContinue = false;
	
	public void SkipContinue() {
		if (continueDone) {
			return;
		}
		// With FASTFFORWARDTESTING set, a skip is turned into an immediate continue.
		if (Persistence.FASTFFORWARDTESTING) {
			DoContinue();
			return;
		}
		
		LastWordsBubble.Instance.ShowLastWords(LastWordsBubble.Reason.continueDeath);
		
		continueDone = true;
		GUIGame.Instance.EndContinue();
		gameMode.ContinueTimeoutDone();
		AnalyticsManager.Instance.ContinueSkip();
	}
	
	public void WaitForContinue() {
		isWaitingContinue = true;
		
		LastWordsBubble.Instance.ShowLastWords(LastWordsBubble.Reason.continuePlea);
		
		GUIIncidentPanel.Instance.HideIncidentPanel();
		
		// Nearly freezes time while the player decides; DoContinue restores the scale to 1.
		ChangeTimeScale(0.005f);

	}
	
	/// <summary>
	/// Brings back the last player who died. It clears that slot's objects through the
	/// DeletePlayers broadcast, spawns a new player in the same slot with its avatar (replacing the
	/// playersList entry), attaches the resurrect effect and sends the start and revive messages.
	/// </summary>
	public void DoContinue() {
		
		isWaitingContinue = false;
		
		StatisticsManager.UseContinue();
		GUIGamePause.Instance.ClearPause();
		ChangeTimeScale(1);
		
		// Relies on RemovePlayer having stored the last death in lastPlayerID.
		PlayerIdentifier resurrectplayer = lastPlayerID;
		
		Persistence.SPAWNATTACH.BroadcastMessage("DeletePlayers", resurrectplayer.myPlayerNum, SendMessageOptions.DontRequireReceiver);		
		
		string fxname = "resurrect08";
		
		SoundManager.Instance.BeatPlay(fxname);
		SoundManager.Instance.BeatPlay(fxname, 0.05f);
		
		GameObject go = CreatePlayers.Instance.SpawnPlayer(resurrectplayer.myPlayerNum,resurrectplayer.avt, true, CreatePlayers.SpawnMode.continueSpawn);
		
		transGo = PathologicalGames.PoolManager.Pools["Game"].Spawn(PoolHelper.Instance.resurrectFX.transform);
		Persistence.AddSpawn(transGo);
		transGo.position = go.transform.position;
		transGo.parent = go.transform;
		
		go.SendMessage("EarlyStartGame", SendMessageOptions.DontRequireReceiver);
		go.SendMessage("StartGame", SendMessageOptions.DontRequireReceiver);
		go.SendMessage("ReviveStart", SendMessageOptions.DontRequireReceiver);	
		
		continueChosen = true;
		
		LastWordsBubble.Instance.ShowLastWords(LastWordsBubble.Reason.continueThank);
		LastWordsBubble.Instance.StartGame();
		
		continueDone = true;
		GUIGame.Instance.EndContinue();
	}
	
	public void GlitchStart() {
		// Asks the UpdateTimer to call GlitchEnd after a delay of twice the current time scale.
		updater.SetNextFunction("GlitchEnd",2*Time.timeScale);
	}
	
	private void GlitchEnd() {
		
	}
	
	private float safetyWait;
	public Transform transGo;
	public PlayerIdentifier lastPlayerID;
	
	/// <summary>
	/// Space or Start begins a game from the start screen only with DEBUGON. HomeSelect reloads
	/// during play or after game over, and Start restarts after game over.
	/// </summary>
	private void GetControls() {
		if (Instance.mode == Control.State.startscreen && Persistence.DEBUGON) {
			if (Input.GetKeyDown(KeyCode.Space) || Input.GetButtonDown("Start")) {
				Instance.StartGame();
			}
			
			if (Input.GetButtonDown("HomeSelect")) {
				Instance.ToggleScoreMode();
			}
		}
		
		if (mode == Control.State.gameplay ) {
			if (Input.GetButtonDown("HomeSelect")) {
				NavigationFunctions.Instance.ReloadGame();
			}
		}
		
		if (mode == Control.State.gameover) {
			if ((Input.GetKeyDown(KeyCode.Space) && Persistence.DEBUGON) || Input.GetButtonDown("Start")) {
				NavigationFunctions.Instance.ResultRestart();
			}
			if (Input.GetButtonDown("HomeSelect")) {
				NavigationFunctions.Instance.ReloadGame();
			}
		}
	}
	
	void Update () {
		if (!initialised) {
			return;	
		}	
		
		GetControls();
		
		// Restored every frame, because the game over branch below zeroes baseSpeed.x.
		baseSpeed = baseSpeedVal;
		

		if (mode == State.gameover) {
			WAVESPEED.x = 0;
			baseSpeed.x = 0;
		} else {
			if (waveTime > -1) {
				waveTime += Time.deltaTime;
			}
		}	
	}
	
	/// <summary>
	/// Keeps the scale in GameTime so UnpauseGame can return to it.
	/// </summary>
	public void ChangeTimeScale(float val) {
		Persistence.Instance.SetTimeScales(val);
		GameTime = val;
	}

	/// <summary>
	/// Ignored outside play. The slot check stops a second death of the same slot from lowering
	/// currentPlayers again. The death of the last living player starts the game over camera and
	/// AllPlayersDead; any earlier death calls PlayerDied.
	/// </summary>
	public void RemovePlayer(PlayerIdentifier playerIder) {
		if (mode == State.gameover || mode == State.startscreen) {
			return;
		}
		
		if (RemovePlayerFromIngameList(playerIder.myPlayerNum) == false) {
			
			return;
		}

		// kill him

		diedPlayers.Add(playerIder);
		
		currentPlayers--;
		
		lastPlayerID = playerIder;
		lastPlayer = playerIder.gameObject;
		
		_c_Shake.Instance.StartSimpleShake();
		
		if (currentPlayers == 0) {
			InGameShotCam.Instance.GameOver(playerIder.gameObject);
			// game is over, there are no more players in the list alive
			
			gameMode.AllPlayersDead();
		} else {
			gameMode.PlayerDied();
		}
	}
	
	public void CheckDiedPlayers() {
		
		
	}
	 
	 public void Collected(PoolHelper.Prop prop, int plr) {
		
		if (mode == State.gameover) {
			return;
		}
		gameMode.Collected(prop, plr);

	}
	 
	 
	 public void ShowTeasers() {
		 XPLevelManager.Instance.RunOver();
	 }
	 
	 public bool IsPlayerAlive(int whichPlayer) {
		 if (playersInGame[whichPlayer] == -1) {
			 return false;
		 } else {
			 return true;	 
		 }
	 }

		/// <summary>
		/// Slows time to 0.1, saves missions and coins, and switches to gameover so later wave
		/// calls stop. Outside the tutorial it reports the run and, except in basketball mode,
		/// raises a stored record when wavesBeaten is positive and beats it. In the glitchfield,
		/// both the glitchfield record and the general record are checked.
		/// </summary>
		public void GameOver() {
			MyEveryplayManager.Instance.GameOver();
			
			ChangeTimeScale(0.1f);
			
			if (!shakeOverride) {
				Persistence.SPAWNATTACH.BroadcastMessage("CallBeenHit", 0.5f,SendMessageOptions.DontRequireReceiver);
				_c_Shake.Instance.StartSlowMoShake();
			}
			
			Persistence.SPAWNATTACH.BroadcastMessage("TriggerDespawn",SendMessageOptions.DontRequireReceiver);
		
			SnailSignManager.Instance.SetSnailSign(false);
			
			ScreenOrientationManager.Instance.GameOver();
			
			
			MissionManager.Instance.SaveMissions();

			TeaserContainer.Instance.ClearContainer();
			CoinBank.Instance.WriteCoins();
			
			mode = State.gameover;
			MusicManager.Instance.SetPitch(1);
			// slow the music down, because things are less fun ;-)

			
			
			if (tutorialRun == false) {
				Persistence.wavesBeatenLastRun = wavesBeaten;
				StatisticsManager.Instance.GameResult(wavesBeaten,realWavesJumped,PLAYERS,totalWavesAllPlayers);
				

				
				// fix the 'exited too fast bug'
				if (Persistence.wavesBeatenLastRun < 0) {
					Persistence.wavesBeatenLastRun = 0;
				}

				
				
				if (Persistence.Instance.scoreMode != Persistence.ScoreType.basketball) {
					if (EnvironmentManager.Instance.currentEnvironment == EnvironmentManager.Type.glitchField) {
						if (wavesBeaten > oldHighscoreGlitchfield && wavesBeaten > 0) {
							newHiScore = true;
							StatisticsManager.statsObject.highestWaveScoreGlitchfield = wavesBeaten;
						}
						
						UM_SocialManager.WriteScoreGlitchfield(wavesBeaten);	
					}
					
					if (wavesBeaten > oldHighscore  && wavesBeaten > 0) {
						newHiScore = true;
						StatisticsManager.statsObject.highestWaveScore = wavesBeaten;
					}
					UM_SocialManager.WriteNewScore(wavesBeaten);
				} 
				
			}
			
			GUIGame.Instance.SetGameGuiGroups();


			if (Persistence.roundEndStatus == Persistence.StatusType.roundOver) {
				Persistence.RESETSCORES = false;
			}

		}
}
