/*
 * Keeps lifetime statistics in a static GameSaveStats object, loaded from PlayerPrefsX in Start
 * and saved as a whole by WriteGameStats, plus per-run counters held only in memory. Gameplay code
 * calls the static hooks, which bump counters in memory; StartGame, CoinchinkoMutlipliers and
 * UseContinue also save their own key at once. GameResult folds a finished run into the totals and
 * schedules the full save shortly after through a coroutine. statsObject exists only after Start,
 * and the per-run arrays only after ResetPerRunClassActions, so hooks called earlier meet null.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using System;

public class StatisticsManager : MonoBehaviour {

	private static StatisticsManager _instance;

	/// <summary>
	/// Indexed by class id (the first element of a class array), length numberOfClasses; the
	/// per-player array below is indexed by player 0..7.
	/// </summary>
	public static int[] perRunClassActions;
	public static int[] perRunPerPlayerClassActions;
	public static int totalGamesStartedThisSession = 0;
	/// <summary>
	/// ObscuredInt keeps these run counters obscured in memory and converts implicitly to and from
	/// int.
	/// </summary>
	public static ObscuredInt perRunPeopleHit;
	public static ObscuredInt perRunCoinsCollected;
	public static List<string> perRunTrollKills;

	/// <summary>
	/// AddTime moves only whole seconds into the total and zeroes this, so the fraction is lost
	/// each time: 12.9 s adds 12.
	/// </summary>
	public static float secondsPassed = 0;

	private List<int> helperList;

	//Savegame
	[SerializeField]
	public class GameSaveStats{
		public int totalGamesStarted = 0;
		public int totalCoins = 0;
		public int totalCoinsInGame = 0;
		public int timesPlayed = 0;
		public int totalSessions = 0;
		public int totalWavesScored = 0;
		public int totalTotalWaves = 0;
		public int totalWavesJumped = 0;
		public int highestWaveScore = 0;
		public int highestWaveScoreGlitchfield = 0;
		public int totalPeopleHit = 0;
		public int totalPlayerDeaths = 0;
		public int totalPeopleDeaths = 0;
		public int bossBeaten = 0;
		public int multipliersHit = 0;
		public int continuesUsed = 0;
		public int totalRampKills = 0;
		public int totalBombKills = 0;
		public int totalTimePlayedSeconds = 0;

		/// <summary>
		/// Lengths come from ReadGameStats: 9 player counts indexed by numPlayers, 20 prop counts
		/// indexed by PoolHelper.Prop, and numberOfClasses entries for the two per-class arrays.
		/// </summary>
		public int[] playersPerGame;
		public int[] peopleHit;
		public int[] propsHit;
		public int[] classActions;
	}
	
	public static GameSaveStats statsObject;
	/// <summary>
	/// Raising this makes ReadGameStats pad older saved per-class arrays up to the new length.
	/// </summary>
	int numberOfClasses = 30;

	/// <summary>
	/// Saved values are found only by these exact strings; changing one makes that statistic read
	/// its default 0 again.
	/// </summary>
	public const string totalCoinsKey = "stats.totalCoins";
	public const string totalCoinsInGameKey = "stats.totalCoinsInGame";
	public const string timesPlayedKey = "stats.timesPlayed";
	public const string totalSessionsKey = "stats.totalSesions";
	public const string totalWavesKey = "stats.totalWaves";
	public const string highestWaveScoreKey = "stats.highestWaveScore";
	public const string highestWaveScoreGlitchfieldKey = "stats.highestWaveScoreGlitchfield";
	public const string totalWavesJumpedKey = "stats.wavesJumped";
	public const string totalPeopleHitKey = "stats.totalPeopleHit";
	public const string playersPerGameKey = "stats.playersPerGame";
	public const string peopleHitKey = "stats.peopleHit01";
	public const string totalPeopleDeathsKey = "stats.peopleDeaths";
	public const string totalPlayerDeathsKey = "stats.playerDeaths";
	public const string propsHitKey = "stats.propsHit";
	public const string classActionsKey = "stats.classActions";
	public const string totalTotalWavesKey = "stats.totalTotalWaves";
	public const string totalGamesStartedKey = "stats.totalGamesStarted";
	public const string bossBeatenKey = "stats.bossBeatenKey";
	public const string multipliersHitKey = "stats.multipliersHit";
	public const string continuesUsedKey = "stats.continuesUsed";
	public const string totalRampKillsKey = "stats.totalRampKills";
	public const string totalBombKillsKey = "stats.totalBombKills";
	public const string totalTimePlayedSecondsKey = "stats.totalTimeSeconds";
	


	/// <summary>
	/// Searches the scene on first access; returns null, and searches again on every access, while
	/// no instance exists.
	/// </summary>
	public static StatisticsManager Instance {
		get{
			if(_instance == null){
				_instance = (StatisticsManager) FindObjectOfType(typeof(StatisticsManager));
			}
			return _instance;
		}
	}

	void Start () {
		// A fresh object is created before reading, replacing whatever an earlier Start left here.
		statsObject = new GameSaveStats();
		ReadGameStats();

		totalGamesStartedThisSession = 0;
		secondsPassed = 0;
		
		// Counted after the read so it builds on the saved total, but it is stored only when
		// WriteGameStats next runs.
		statsObject.totalSessions ++;
	}
	
	void ReadGameStats(){
		statsObject.totalGamesStarted = PlayerPrefsX.GetInt(totalGamesStartedKey, 0);
		statsObject.totalCoins = PlayerPrefsX.GetInt(totalCoinsKey, 0);
		statsObject.totalCoinsInGame = PlayerPrefsX.GetInt(totalCoinsInGameKey, 0);
		statsObject.totalTotalWaves = PlayerPrefsX.GetInt(totalTotalWavesKey, 0);
		statsObject.timesPlayed = PlayerPrefsX.GetInt(timesPlayedKey, 0);
		statsObject.totalSessions = PlayerPrefsX.GetInt(totalSessionsKey, 0);
		statsObject.totalWavesScored = PlayerPrefsX.GetInt(totalWavesKey, 0);
		statsObject.highestWaveScore = PlayerPrefsX.GetInt(highestWaveScoreKey, 0);
		statsObject.highestWaveScoreGlitchfield = PlayerPrefsX.GetInt(highestWaveScoreGlitchfieldKey, 0);
		statsObject.totalWavesJumped = PlayerPrefsX.GetInt(totalWavesJumpedKey, 0);
		statsObject.totalPeopleHit = PlayerPrefsX.GetInt(totalPeopleHitKey, 0);
		statsObject.totalPeopleDeaths = PlayerPrefsX.GetInt(totalPeopleDeathsKey, 0);
		statsObject.totalPlayerDeaths = PlayerPrefsX.GetInt(totalPlayerDeathsKey, 0);
		statsObject.bossBeaten = PlayerPrefsX.GetInt(bossBeatenKey,0);
		statsObject.multipliersHit = PlayerPrefsX.GetInt(multipliersHitKey, 0);
		statsObject.continuesUsed = PlayerPrefsX.GetInt(continuesUsedKey, 0);
		statsObject.totalBombKills = PlayerPrefsX.GetInt(totalBombKillsKey, 0);
		statsObject.totalRampKills = PlayerPrefsX.GetInt(totalRampKillsKey, 0);
		statsObject.totalTimePlayedSeconds = PlayerPrefsX.GetInt(totalTimePlayedSecondsKey, 0);

		// When nothing is saved yet, these calls are given a default of 0 and the lengths used as
		// array sizes.
		statsObject.playersPerGame = PlayerPrefsX.GetIntArray(playersPerGameKey, 0, 9);
		statsObject.propsHit = PlayerPrefsX.GetIntArray(propsHitKey, 0, 20);
		statsObject.peopleHit = PlayerPrefsX.GetIntArray(peopleHitKey, 0, numberOfClasses);
		statsObject.classActions = PlayerPrefsX.GetIntArray(classActionsKey, 0, numberOfClasses);
		
		// Only peopleHit's length is checked and both arrays are padded. Example: arrays saved
		// with 25 entries and numberOfClasses 30 keep entries 0..24 and get 0 in 25..29.
		if(statsObject.peopleHit.Length < numberOfClasses){
			statsObject.classActions = IcreaseArraySizeTo(statsObject.classActions, numberOfClasses);
			statsObject.peopleHit = IcreaseArraySizeTo(statsObject.peopleHit, numberOfClasses);
		}
	}

	/// <summary>
	/// Returns a new array of exactly newSize, copying the overlapping entries and filling the rest
	/// with 0; a smaller newSize would truncate. helperList is reused as scratch.
	/// </summary>
	int[] IcreaseArraySizeTo(int[] myArray, int newSize){
		helperList = new List<int>();
		for(int i = 0; i<newSize; i++){
			if(i < myArray.Length){
				helperList.Add(myArray[i]);
			}else{
				helperList.Add(0);
			}
		}
		myArray = new int[newSize];
		for(int i = 0; i<newSize; i++){
			myArray[i] = helperList[i];
		}
		return myArray;
	}



	public static void AddTime(){
		StatisticsManager.statsObject.totalTimePlayedSeconds += Mathf.FloorToInt(secondsPassed);
		secondsPassed = 0;

	}
	/// <summary>
	/// totalGamesStarted is saved here rather than by WriteGameStats. SendMessage calls GameStarted
	/// on every component of this GameObject that has it, and DontRequireReceiver avoids an error
	/// when none does.
	/// </summary>
	public void StartGame(){
		statsObject.totalGamesStarted ++;
		totalGamesStartedThisSession ++;
		PlayerPrefsX.SetInt(totalGamesStartedKey, statsObject.totalGamesStarted);
		SendMessage("GameStarted", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Writes every statistic except totalGamesStarted, which StartGame saves itself.
	/// </summary>
	public static void WriteGameStats(){
		PlayerPrefsX.SetInt(totalCoinsKey, statsObject.totalCoins);
		PlayerPrefsX.SetInt(totalCoinsInGameKey, statsObject.totalCoinsInGame);
		PlayerPrefsX.SetInt(timesPlayedKey, statsObject.timesPlayed);
		PlayerPrefsX.SetInt(totalSessionsKey, statsObject.totalSessions);
		PlayerPrefsX.SetInt(totalWavesKey, statsObject.totalWavesScored);
		PlayerPrefsX.SetInt(totalTotalWavesKey, statsObject.totalTotalWaves);
		PlayerPrefsX.SetInt(highestWaveScoreKey, statsObject.highestWaveScore);
		PlayerPrefsX.SetInt(highestWaveScoreGlitchfieldKey, statsObject.highestWaveScoreGlitchfield);
		PlayerPrefsX.SetInt(totalWavesJumpedKey, statsObject.totalWavesJumped);
		PlayerPrefsX.SetInt(totalPeopleHitKey, statsObject.totalPeopleHit);
		PlayerPrefsX.SetInt(totalPeopleDeathsKey, statsObject.totalPeopleDeaths);
		PlayerPrefsX.SetInt(totalPlayerDeathsKey, statsObject.totalPlayerDeaths);
		PlayerPrefsX.SetInt(bossBeatenKey, statsObject.bossBeaten);
		PlayerPrefsX.SetInt(multipliersHitKey, statsObject.multipliersHit);
		PlayerPrefsX.SetInt(continuesUsedKey, statsObject.continuesUsed);
		PlayerPrefsX.SetInt(totalRampKillsKey, statsObject.totalRampKills);
		PlayerPrefsX.SetInt(totalBombKillsKey, statsObject.totalBombKills);
		PlayerPrefsX.SetInt(totalTimePlayedSecondsKey, statsObject.totalTimePlayedSeconds);

		PlayerPrefsX.SetIntArray(playersPerGameKey, statsObject.playersPerGame);
		PlayerPrefsX.SetIntArray(peopleHitKey, statsObject.peopleHit);
		PlayerPrefsX.SetIntArray(propsHitKey, statsObject.propsHit);
		PlayerPrefsX.SetIntArray(classActionsKey, statsObject.classActions);
	}


	public void GameReady(){
		ResetPerRunClassActions();
	}

	/// <summary>
	/// Allocates fresh per-run storage; it must run before ClassActionTriggered, AddPlayerKill or
	/// CollectCoins in a run, or their arrays and list are null or stale.
	/// </summary>
	public void ResetPerRunClassActions(){
		perRunClassActions = new int[numberOfClasses];
		perRunPerPlayerClassActions = new int[8];
		perRunPeopleHit = 0;
		perRunCoinsCollected = 0;
		perRunTrollKills = new List<string>();
	}

	/// <summary>
	/// An empty name is ignored; any other name is added to the run's list, and only "ramp" and
	/// "bomb" also raise lifetime totals.
	/// </summary>
	public static void AddPlayerKill(string which){
		if(which == string.Empty){
			return;
		}

		perRunTrollKills.Add(which);
		switch(which){
			case "ramp":
				statsObject.totalRampKills ++;
				break;
			case "bomb":
				statsObject.totalBombKills ++;
				break;
		}

	}

	/// <summary>
	/// True only if the string exactly names a PoolHelper.Prop member; Enum.IsDefined compares
	/// case-sensitively here.
	/// </summary>
	public static bool StringExistsInEnum(string strEnumValue)
	{
	    if (!Enum.IsDefined(typeof(PoolHelper.Prop), strEnumValue))
	        return false;
	    return true;
	}
	

	/// <summary>
	/// Saved at once, unlike most counters that wait for WriteGameStats.
	/// </summary>
	public static void CoinchinkoMutlipliers(){
		statsObject.multipliersHit++;
		PlayerPrefsX.SetInt(multipliersHitKey, statsObject.multipliersHit);
	}

	/// <summary>
	/// Adds to both the run total and the lifetime in-game total; the lifetime value is saved at
	/// the next WriteGameStats.
	/// </summary>
	public static void CollectCoins(int howMany){
		perRunCoinsCollected +=howMany;

		statsObject.totalCoinsInGame += howMany;
	}

	public static void UseContinue(){
		statsObject.continuesUsed ++;
		PlayerPrefsX.SetInt(continuesUsedKey, statsObject.continuesUsed);
	}

	public static void PlayerKill(){
		statsObject.totalPlayerDeaths++;
	}

	/// <summary>
	/// The enum's numeric value is the index, so it must be below propsHit's length (20 when
	/// created fresh).
	/// </summary>
	public static void PropsHit(PoolHelper.Prop propType){
		statsObject.propsHit[(int)propType]++;
	}

	/// <summary>
	/// Tutorial runs skip the lifetime count but still count for the run; player must be 0..7.
	/// </summary>
	public static void ClassActionTriggered(int[] playerClass, int player){
		if(!(bool)Control.tutorialRun){
			statsObject.classActions[playerClass[0]]++;
		}

		perRunClassActions[playerClass[0]]++;
		perRunPerPlayerClassActions[player]++;
	}


	/// <summary>
	/// Tutorial runs don't count.
	/// </summary>
	public static void PeopleDeath(int[] peopleClass){
		if(Control.tutorialRun){
			return;
		}
		
		statsObject.totalPeopleDeaths++;
	}
	

	/// <summary>
	/// One hit raises the run count, lifetime people deaths, lifetime people hit and the per-class
	/// count for peopleClass[0]; tutorial runs don't count.
	/// </summary>
	public static void PeopleHit(int[] peopleClass){
		if(Control.tutorialRun){
			return;
		}
		
		perRunPeopleHit++;
		statsObject.totalPeopleDeaths++;
		statsObject.totalPeopleHit++;
		statsObject.peopleHit[peopleClass[0]]++;

	}

	/// <summary>
	/// Waits delay seconds of scaled time; WriteStatsSoon runs it as a nested coroutine.
	/// </summary>
	IEnumerator MyDelayMethod(float delay){
	    yield return new WaitForSeconds(delay);
	}

	/// <summary>
	/// AddTime runs first so the played time is in the totals before the delayed save. numPlayers
	/// indexes playersPerGame, so it must be 0..8.
	/// </summary>
	public void GameResult(int waves, int wavesJumped, int numPlayers, int totalWavesAllPlayers){
		AddTime();

		statsObject.totalWavesScored += waves;
		statsObject.totalWavesJumped += wavesJumped;
		statsObject.timesPlayed++;
		statsObject.playersPerGame[numPlayers]++;
		statsObject.totalTotalWaves += totalWavesAllPlayers;

		AnalyticsManager.Instance.GameOver();
	   
		// Started by name, so the string must match the coroutine method's name.
		StartCoroutine("WriteStatsSoon");

		SendMessage("GameEnded", SendMessageOptions.DontRequireReceiver);
	}

	IEnumerator WriteStatsSoon(){
		// WaitForSeconds counts scaled time, so scaling by timeScale keeps the delay near 0.15
		// real seconds: at timeScale 2 it waits 0.3 game seconds.
		yield return StartCoroutine("MyDelayMethod", 0.15f *  Time.timeScale);
		WriteGameStats();
		MissionManager.Instance.SaveMissions();
	}


}
