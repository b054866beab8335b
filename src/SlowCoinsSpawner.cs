using UnityEngine;

/// <summary>
/// Slow coins spawner.
/// 
/// Runs in a suspended state, Update().
/// Activates coincodes to be spawned on command (call to
/// StartSlowCoinSpawn(), which spawn in the Update() method.
/// </summary>
public class SlowCoinsSpawner : MonoBehaviour
{
  private float spawnWaitCounter = 0.0f;
  public float spawnWait = 0.1f;
  public int coinCounter = -1;

  private GameObject go;
  private Vector3 myRandomOffset;

  /// <summary>
  /// Instantiate coincodes
  /// </summary>
  private void DoSpawnCoins()
  {
      go = PathologicalGames.PoolManager.Pools["Game"].Spawn(PoolHelper.Instance.coinWave).gameObject;
      Persistence.AddSpawn(go.transform);
      go.transform.position = this.transform.position - myRandomOffset;
      go.GetComponent<WaveMovement>().InitCall(Spawner.SpawnMode.coinWave);
  }

  /// <summary>
  /// Call to start slow coin spawn.
  /// </summary>
  public void StartSlowCoinSpawn()
  {
      StartSlowCoinSpawn(false);
  }

  /// <summary>
  /// Call to start slow coin spawn, ignoring assorted settings.
  /// </summary>
  public void StartSlowCoinForceSpawn()
  {
      StartSlowCoinSpawn(true);
  }

  /// <summary>
  /// Call to start slow coin spawn, where usage of force allows ignoring settings.
  /// </summary>
  /// <param name="force">If set to <c>true</c> force.</param>
  public void StartSlowCoinSpawn(bool force)
  {
      if (EnvironmentManager.Instance.currentEnviroSpawner.noSlowCoinWaves && !force)
      {
          return;
      }

      // The spawn goes ahead with chance about coinWaveSpawnProb; force skips both the setting and
      // the roll.
      if (GRND.SeedRange(0f, 1.01f) <
          1f - EnvironmentManager.Instance.currentEnviroSpawner.coinWaveSpawnProb && !force)
      {
          return;
      }

      // A counter of -1 means idle; 0 starts the run in Update.
      coinCounter = 0;
      // The coins are placed 6 to 20 units behind the spawner on x, the same for the whole run.
      myRandomOffset = new Vector3(6 + GRND.SeedRange(0, 15), 0f, 0f);
  }

  /// <summary>
  /// Update this instance.
  /// </summary>
  void Update()
  {
      // One coin wave spawns every spawnWait seconds. Example: 0.1 s with an amount of 5 takes
      // about 0.5 s.
      if (coinCounter >= 0)
      {
          spawnWaitCounter += Time.deltaTime;

          if (spawnWaitCounter >= spawnWait)
          {
              coinCounter++;
              spawnWaitCounter = 0f;
              DoSpawnCoins();

              // The run stops after exactly SPAWNER_COINWAVEAMOUNT spawns; an amount of 0 or less
              // would never match this check.
              if (coinCounter == GameSettings.SPAWNER_COINWAVEAMOUNT)
              {
                  coinCounter = -1;
              }
          }
      }
  }
}
