/*
 * Spawns one obstacle wave from the Game pool per SpawnNow call, placed behind this object along
 * x. Each wave is an environment obstacle, a queued newly unlocked obstacle, or a random unlocked
 * obstacle. SlowSpawnCheck may switch the wave to slow or slowMix mode, which is passed to the
 * wave's WaveMovement. A call may also attach a high-score marker or an unlock highlight, and add
 * a coin wave on a countdown. Counters and flags that shape the odds use ObscuredInt and
 * ObscuredBool.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class Spawner : MonoBehaviour {

	public enum SpawnMode {regular,slow,slowMix,coinWave,single}
	public GameObject[] obstacles;


	GameObject go;
	GameObject newGo;
	public static int obstacleCount;
	public static Vector3 SPEED;
	public static int VEHIC_ID;
	public bool SpeedMixPossible;
	ObscuredInt spawnProbCounter;
	ObscuredInt coinSpawnCounter;
	public static int CURRENTSLOWDOWNWAVE;
	public static int CURRENTSLOWDOWSEED;
	public SpawnMode currentSpawnMode;
	public WaveMovement currentWaveScript;
	public List<int> unlockQueue;
	public static string killWave;
	public bool debugSpawn;

	static Spawner _instance;
	public static Spawner Instance
	{get{if(_instance==null){_instance=FindObjectOfType(typeof(Spawner)) as Spawner;}return _instance;}}
	bool highscoreAnncounced=false;
	/// <summary>
	/// After Awake, the entry at a wave number holds the name of the obstacle unlocked on that
	/// wave; other entries stay null.
	/// </summary>
	public string[] obstacleUnlockWavesList=new string[100];
	ObscuredBool slowMode=false;
	ObscuredInt slowWaitCounter=0;
	ObscuredBool forceSlowSpawn=false;
	public bool alwaysSpawnFirstOnly=false;
	GameObject ghost;
	Vector3 ghostOffset=new Vector3(100f,0f,0f);
	GameObject nextObject;
	bool enviroWave=false;
	float spawnOffset=10f;
	int spawnOffsetRandom=15;
	int checkHighScore;
	bool firstGo=true;


	public void AddUnlock(int obstacleIndex)
	{
		unlockQueue.Add(obstacleIndex);
	}
		
	void Awake() 
	{
		CURRENTSLOWDOWNWAVE=-1;
		CURRENTSLOWDOWSEED=-1;
		spawnProbCounter=GameSettings.SPAWNER_SLOWPROB;
		coinSpawnCounter=GameSettings.SPAWNER_COINPROB;
		List<int> unlockOrder=WaveUnlocks.Instance.GetNextUnlockOrder();
		for(int i=0;i<obstacles.Length;i++)
		{
			// Obstacles without a matching unlock entry are skipped.
			if(i<unlockOrder.Count)
			{
				int unlockWave=unlockOrder[i];
				// Maps each unlock wave number to an obstacle name; unlockOrder values must be below
				// 100, the array size.
				obstacleUnlockWavesList[unlockWave]=obstacles[i].name;
			}
		}
	}

	void Start()
	{
		obstacleCount=obstacles.Length;
	}

	public void SpawnGhostWave()
	{
		ghost=PathologicalGames.PoolManager.Pools["Game"].Spawn(PoolHelper.Instance.ghostWave.transform).gameObject;
		Persistence.AddSpawn(ghost.transform);
		// Placed 100 units behind the spawner on x and parented under Persistence.SPAWNATTACH.
		ghost.transform.position=transform.position-ghostOffset;
		ghost.transform.parent=Persistence.SPAWNATTACH;
	}

	public void DespawnCurrentWave()
	{
		if(currentWaveScript!=null)
		{
			currentWaveScript.DoDespawn();
		}
	}

	void DoSlowMode()
	{
		// Records the wave that went slow; SpawnNow resets it to -1 on the next spawn.
		CURRENTSLOWDOWNWAVE=Control.wave;
		SendMessage("StartSlowCoinSpawn",SendMessageOptions.DontRequireReceiver);
		// A roll of 0 from 0 to 2, on a wave that allows speed mixing, picks slowMix with a seed
		// stored in CURRENTSLOWDOWSEED. Otherwise the wave is plain slow and the music pitch is
		// set to 1.
		int slowRan=Random.Range(0,3);
		SnailSignManager.Instance.SetSnailSign(true);
		if(SpeedMixPossible && slowRan==0)
		{
			SnailSignManager.Instance.SetSlowSpeedMode(true);
			currentSpawnMode=SpawnMode.slowMix;
			int slowRanSeed=GRND.SeedRange(1,3);
			CURRENTSLOWDOWSEED=slowRanSeed;
		}
		else
		{
			SnailSignManager.Instance.SetSlowSpeedMode(false);
			MusicManager.Instance.SetPitch(1f);
			currentSpawnMode=SpawnMode.slow;
		}
	}

	void Update()
	{
	}

	public void SlowSpawnCheck()
	{
		// No slow wave under the noSlowDownWaves power-up, or when the environment spawner forbids
		// slow spawns.
		if(PowerupManager.CURRENTPOWERUP==PowerupManager.PowerUpType.noSlowDownWaves){return;}
		if(EnvironmentManager.Instance.currentEnviroSpawner.noSlowSpawns){return;}
		if(slowMode ||  forceSlowSpawn || EnvironmentManager.Instance.currentEnviroSpawner.forceSlowSpawn)
		{
			// Once slowWaitCounter reaches 5, each failed roll lowers spawnProbCounter and narrows
			// the roll's range. The value 2 goes straight to 1, so 4 becomes 3, then 1. A slow
			// wave restores SPAWNER_SLOWPROB and restarts the five-wave wait.
			if(spawnProbCounter==2)
			{
				spawnProbCounter=1;
			}
			int rollOver=GRND.SeedRange(0,spawnProbCounter);
			// Forced slow spawns skip both the roll and the five-wave wait.
			if(((rollOver==0) && (slowWaitCounter>=5)) || forceSlowSpawn || EnvironmentManager.Instance.currentEnviroSpawner.forceSlowSpawn)
			{
				DoSlowMode();
				spawnProbCounter=GameSettings.SPAWNER_SLOWPROB;
				slowWaitCounter=0;
			}
			else
			{
				if(slowWaitCounter>=5)
				{
					spawnProbCounter--;
				}
				slowWaitCounter++;
			}
		}
	}
	public void SpawnNow()
	{
		// Nothing spawns while this object is inactive.
		if(!gameObject.activeSelf){return;}
		EnvironmentManager.Instance.currentEnviroSpawner.gameObject.SendMessage("PreWaveSpawned", SendMessageOptions.DontRequireReceiver);
		enviroWave=false;
		SpeedMixPossible=false;
		// The offset grows by 0.25 per wave. Wave 20 places the wave 5 units back, plus a seeded
		// roll up to spawnOffsetRandom.
		spawnOffset=Control.wave*0.25f;

		if(Control.wave>=(GameSettings.SPAWNER_SLOWMINWAVE-1))
		{
			slowMode=true;
		}
		// Per-wave state is reset before choosing, so a regular wave reports -1 and regular mode.
		CURRENTSLOWDOWNWAVE=-1;
		CURRENTSLOWDOWSEED=-1;
		currentSpawnMode=SpawnMode.regular;
		VEHIC_ID=0;
		bool newest=false;
		if(EnvironmentManager.Instance.environmentObstacles.Length>0)
		{
			// Takes an environment wave when the seeded roll reaches the threshold, or always when
			// the spawner spawns environment obstacles only.
			if(GRND.SeedRange(0f,EnvironmentManager.Instance.currentEnviroSpawner.maxRandom)>=EnvironmentManager.Instance.currentEnviroSpawner.treshold || EnvironmentManager.Instance.currentEnviroSpawner.enviroSpawningOnly)
			{
				enviroWave=true;
				nextObject=EnvironmentManager.Instance.environmentObstacles[GRND.SeedRange(0,EnvironmentManager.Instance.environmentObstacles.Length)];
				SlowSpawnCheck();
			}
		} 
		if(!enviroWave)
		{
			// Caps the unlock index at the last obstacle, so the random pick stays inside the
			// array.
			if(WaveUnlocks.WAVEUNLOCKINDEX>=(obstacles.Length-1))
			{
				WaveUnlocks.WAVEUNLOCKINDEX=(obstacles.Length-1);
			}
			if(debugSpawn)
			{
				int debugSpawnWave=Control.wave;
				if(debugSpawnWave>=obstacles.Length)
				{
					debugSpawnWave=obstacles.Length-1;
				}
				nextObject=obstacles[debugSpawnWave];
			}
			else
			{
				// The first wave, or every wave when alwaysSpawnFirstOnly is set, is obstacle 0,
				// and any queued unlocks are discarded.
				if(firstGo || alwaysSpawnFirstOnly)
				{
					firstGo=false;
					unlockQueue=new List<int>();
					nextObject=obstacles[0];	
				}
				else if(unlockQueue.Count==0)
				{
					nextObject=obstacles[GRND.SeedRange(0,WaveUnlocks.WAVEUNLOCKINDEX)];
				}
				else
				{
					// Queued unlocks come before random picks, one per call, oldest first. The
					// entry is removed below only outside a tutorial run, so during a tutorial the
					// same obstacle repeats.
					nextObject=obstacles[unlockQueue[0]];
					SoundManager.Instance.BeatPlay("_gameOver",0f);
					newest=true;
				}
				SpeedMixPossible=false;
				// Only obstacle waves can set SpeedMixPossible, so environment waves get at most
				// plain slow mode.
				if(nextObject.GetComponent<WaveMovement>().speedMixPossible){SpeedMixPossible=true;}
				SlowSpawnCheck();
			}
		}

		go=PathologicalGames.PoolManager.Pools["Game"].Spawn(nextObject.transform).gameObject;
		Persistence.AddSpawn(go.transform);
		killWave=nextObject.name;
		go.transform.position=transform.position-new Vector3(spawnOffset+GRND.SeedRange(0,spawnOffsetRandom),0f,0f);
		currentWaveScript=go.GetComponent<WaveMovement>();
		currentWaveScript.InitCall(currentSpawnMode);

		if(!Control.tutorialRun)
		{
			// Marks one wave, the first whose number passes a stored high score above 5. With a
			// high score of 12, the marker goes on Control.wave 12, and highscoreAnncounced then
			// blocks further markers.
			if(((Control.wave+1)>Control.Instance.checkHighScore) && !highscoreAnncounced && Control.Instance.checkHighScore>5)
			{
				highscoreAnncounced=true;
				newGo=PathologicalGames.PoolManager.Pools["Game"].Spawn(PoolHelper.Instance.newHighscoreIngame).gameObject;
				newGo.transform.parent=go.transform;
				newGo.transform.eulerAngles=Vector3.zero;
				newGo.transform.localPosition=Vector3.zero;
			}
			if(newest)
			{
				unlockQueue.RemoveAt(0);
				newGo=PathologicalGames.PoolManager.Pools["Game"].Spawn(PoolHelper.Instance.newHighlight).gameObject;
				Persistence.AddSpawn(newGo.transform);
				newGo.transform.parent=go.transform;
				newGo.transform.localPosition=Vector3.zero;
			}
		}
		EnvironmentManager.Instance.currentEnviroSpawner.gameObject.SendMessage("WaveSpawned", SendMessageOptions.DontRequireReceiver);
		// Environment spawners with noCoinSpawns end the call before the coin countdown.
		if(EnvironmentManager.Instance.currentEnviroSpawner.noCoinSpawns){return;}
		// Each call without a coin wave lowers coinSpawnCounter by one, and reaching 0 forces a
		// coin wave. A roll of exactly 1 spawns one early. Either case resets the counter to
		// SPAWNER_COINPROB.
		int coinRoll=UnityEngine.Random.Range(0,coinSpawnCounter);
		if(coinRoll==1 || coinSpawnCounter==0)
		{
			go=PathologicalGames.PoolManager.Pools["Game"].Spawn(PoolHelper.Instance.coinWave).gameObject;
			Persistence.AddSpawn(go.transform);
			// Coin waves sit 45 units plus a seeded roll behind the spawner, whatever the obstacle
			// offset.
			go.transform.position=transform.position-new Vector3((45+GRND.SeedRange(0,7)),0f,0f);
			go.GetComponent<WaveMovement>().InitCall(currentSpawnMode);
			coinSpawnCounter=GameSettings.SPAWNER_COINPROB;
		}
		else
		{
			coinSpawnCounter--;
		}
	}
}
