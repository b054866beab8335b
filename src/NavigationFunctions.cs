/*
 * Reloads or first loads the game level, either with a full level load or with an additive reload
 * that tears the running game down in a fixed order. ReloadGame chooses the path and blocks
 * re-entry through reloadHappens, which only GameStart and StartGame clear. The additive path runs
 * ReloadQueue: despawn and broadcast, empty both pools, wait for zero counts, destroy and unload
 * the old scene, then load it again. The static CLEANUP flag stays true from the start of teardown
 * until the new load is requested.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class NavigationFunctions : MonoBehaviour {
	
	public string gameFile = "ChickenJumpGame";
	
	/// <summary>
	/// Counts additive loads made by ReloadPT3; while it is zero there is no additively loaded copy
	/// of the game level to unload.
	/// </summary>
	private int loads;
	
	public bool reloadHappens = false;
	
	public static bool CLEANUP = false;
	
	private static NavigationFunctions _instance;
	public static NavigationFunctions Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = GameObject.FindObjectOfType(typeof(NavigationFunctions)) as NavigationFunctions;
			}
			return _instance;
		}
	}
			
	void UnityAdsHack(){
	}
		
	void Awake(){
		
		Persistence.INSTANTRESTART = false;
		CLEANUP = false;
	}

	public void GameStart(){
		reloadHappens = false;
	}
	
	public void DoReloadRestart(){
		Persistence.INSTANTRESTART = true;
	}
	
	public void ReloadGame(){
		
		// A second call before GameStart or StartGame clears the flag returns at once, so only one
		// teardown runs at a time.
		if(reloadHappens) {
			return;
		}
		
		reloadHappens = true;

		StatisticsManager.AddTime();
		
		StopAllCoroutines();
	
		Persistence.Instance.SetTimeScales( 1.0f );
		
		if(Control.Instance == null) {
			LoadGame();
		}
		else
		{
			TransitionManager.Instance.SetFaderHard();
			// Stops tweens with id 666 where they are, without jumping them to their end values.
			DOTween.Kill( 666, false );
			CollectionWaitController.Instance.SetWait(true);
			StartCoroutine( "ReloadQueue" );
		}
	}
	
	IEnumerator MyDelayMethod(float delay) {
		yield return new WaitForSeconds(delay);
	}
	
	IEnumerator ReloadQueue(){
		
		ReloadPT0();
		ReloadPT1();
		// ReloadPT2 runs only after both pools report a count of zero.
		yield return StartCoroutine("WaitForPoolsEmpty");
		ReloadPT2();
		ReloadPT3();
		
	}
	
	IEnumerator WaitForPoolsEmpty () {
    	yield return new WaitUntil (() => PathologicalGames.PoolManager.Pools["Game"].Count == 0 && PathologicalGames.PoolManager.Pools["Assets"].Count == 0);
	}
	
	public void ReloadPT0(){
		
		CLEANUP = true;
		Persistence.Instance.ClearCommentsQueue();
		
		MyEveryplayManager.Instance.StopRecording();
		
		ScenesManager.Instance.ResetGui();
		ScenesManager.Instance.gameScene.SetActive(true);
		
		if( Spawner.Instance != null ){
			Spawner.Instance.DespawnCurrentWave();
		}
		
		Persistence.SPAWNATTACH.gameObject.BroadcastMessage("GameOverDespawn", SendMessageOptions.DontRequireReceiver);
	}
	
	public void ReloadPT1(){
		
		PathologicalGames.PoolManager.Pools["Assets"].DespawnAll();
		PathologicalGames.PoolManager.Pools["Game"].DespawnAll();
	}
	
	public void ReloadPT2(){
		
		CreatePlayers.Instance.StartDeletePlayers();
		
		Destroy(ScenesManager.Instance.gameScene);
		ScenesManager.Instance.ResetGui();
		
		if( loads > 0 ){
			Application.UnloadLevel(gameFile);
		}
		
		CleanUp();
	}
	public void ReloadPT3(){
		Application.LoadLevelAdditive(gameFile);
		
		CLEANUP = false;
		loads++;
	}
	
	void CleanUp(){
		UnityEngine.Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	
	public void LoadGame(){
		CollectionWaitController.Instance.SetWait(true);
		CLEANUP = false;
		Persistence.INSTANTRESTART = false;
		CleanUp();
		Application.LoadLevel(gameFile);
		if( FirstLaunchPerformanceChecker.Instance != null ){
			FirstLaunchPerformanceChecker.Instance.LaunchPerformanceCheck();
		}
	}
	
	public void StartGame() {
		reloadHappens = false;
		Control.Instance.ButtonStartGame();
	}

	public void ResultRestart(){
		Instance.DoReloadRestart();
		Instance.ReloadGame();
	}
	
	public void ResetGame(){
	}
	
	public void QuitGame () {
		Application.Quit();
	}
	
}
