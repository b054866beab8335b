/*
 * Spawns pooled traffic objects at this transform's position and rotation and parents them under
 * it, at random intervals. Update adds frame time to spawnTimer and calls Spawn once it reaches
 * waitTime; SpawnTime then draws a new wait between waitMin and waitMax and zeroes the timer.
 * OnEnable first sends DoDespawn down to the children, then places one to three fresh spawns
 * partway along the lane. SpawnFunction leaves its result in the shared spawnee field, and
 * InitSpawnSome reads that field right after calling Spawn.
 */
using PathologicalGames;
using UnityEngine;

public class TrafficSpawner : MonoBehaviour
{
    public Transform myDespawner;
    public Traffic[] trafficSpawns;
    public Traffic protesters;
    public float waitMin = 1f;
    public float waitMax = 4f;

    private float waitTime;
    private float spawnTimer;
    private Transform spawnee;
    private float dist;

    void Start()
    {
        SpawnTime();
    }


    void SpawnTime()
    {
        waitTime = GRND.Range(waitMin, waitMax);
        spawnTimer = 0;
    }

    void OnEnable()
    {
        // Without Persistence.Instance there is no despawn and no initial placement, though Start
        // still sets a wait time.
        if (Persistence.Instance == null)
        {
            return;
        }
        //Despawn old stuff
        BroadcastMessage("DoDespawn", SendMessageOptions.DontRequireReceiver);

        //init spawn
        InitSpawnSome();

        // The extra calls depend on separate GRND draws, so one, two or three objects are placed
        // at once.
        if (GRND.Range(0, 2) == 0)
        {
            InitSpawnSome();
        }
        if (GRND.Range(0, 3) == 0)
        {
            InitSpawnSome();
        }
    }

    void InitSpawnSome()
    {
        Spawn();

        // The straight-line distance to the despawner caps a random offset along forward. For
        // example, with the despawner 30 units away and a draw of 12, the object sits 12 units
        // ahead, whichever way the despawner lies.
        dist = (transform.position - myDespawner.position).magnitude;
        dist = GRND.Range(0, dist);
        spawnee.position = transform.position + transform.forward * dist;
    }

    void Spawn()
    {
        // Protesters are used only when they are assigned and the draw is 0; otherwise a random
        // entry of trafficSpawns is used.
        if (GRND.Range(0, 20) == 0 && protesters != null)
        {
            SpawnFunction(protesters.transform);
        }
        else
        {
            SpawnFunction(trafficSpawns[GRND.Range(0, trafficSpawns.Length)].transform);
        }
        // Each spawn restarts the countdown, including the ones from InitSpawnSome.
        SpawnTime();
    }

    void Update()
    {
        // The debug key spawns protesters on top of the timed spawns without resetting the timer;
        // when protesters is unassigned, that frame's timer update is skipped.
        if (Input.GetKeyDown(KeyCode.S) && Persistence.DEBUGON)
        {
            if (protesters == null)
            {
                return;
            }

            SpawnFunction(protesters.transform);
        }
        spawnTimer += Time.deltaTime;
        if (spawnTimer >= waitTime)
        {
            Spawn();
        }
    }

    void SpawnFunction(Transform trafficPrefab)
    {
        // Each call overwrites spawnee, which InitSpawnSome moves right after Spawn returns.
        spawnee = PathologicalGames.PoolManager.Pools["Assets"].Spawn(trafficPrefab);
        Persistence.AddSpawn(spawnee);
        // Init receives this spawner before the object is moved, parented and turned to match it.
        spawnee.GetComponent<Traffic>().Init(this);
        spawnee.position = transform.position;
        spawnee.parent = transform;
        spawnee.eulerAngles = transform.eulerAngles;
    }
}
