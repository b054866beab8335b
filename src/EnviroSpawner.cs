using UnityEngine;

/// <summary>
/// The spawning settings of one environment geometry. EnvironmentManager makes the shown
/// geometry's EnviroSpawner current; Spawner, SlowCoinsSpawner read it and send it PreWaveSpawned
/// and WaveSpawned around every wave.
/// </summary>
public class EnviroSpawner : MonoBehaviour
{
	/// <summary>
	/// The environment's own waves, spawned instead of the regular obstacles.
	/// </summary>
	public GameObject[] obstacles = new GameObject[0];

	/// <summary>
	/// A roll from 0 to maxRandom at or above treshold spawns one of the environment's waves.
	/// </summary>
	public float maxRandom = 1f;
	public float treshold = 1f;

	/// <summary>
	/// Only the environment's own waves spawn here.
	/// </summary>
	public bool enviroSpawningOnly;

	public bool forceSlowSpawn;
	public bool noSlowSpawns;
	public bool noCoinSpawns;
	public bool noSlowCoinWaves;

	/// <summary>
	/// The chance, 0 to 1, that a slow wave brings a run of slow coin waves.
	/// </summary>
	public float coinWaveSpawnProb = 1f;

	/// <summary>
	/// The waves spawned since this geometry was last shown.
	/// </summary>
	[System.NonSerialized]
	public int wavesSpawned;

	void OnEnable()
	{
		wavesSpawned = 0;
	}

	public void WaveSpawned()
	{
		wavesSpawned++;
	}
}
