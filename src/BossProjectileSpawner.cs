/*
 * Fires boss objects from this transform at a fixed interval while shooting is on. StartShooting
 * arms a timer, Update adds frame time and spawns one pooled object every 0.6 seconds, and
 * StopBossSpawning or a despawn halts it. The object spawned each time is picked by GRND.SeedRange
 * draws.
 */
using UnityEngine;
using PathologicalGames;
/// <summary>
/// Boss projectile spawner.
/// </summary>
public class BossProjectileSpawner : MonoBehaviour
{
    float spawnWait = 0.6f;
    /// <summary>
    /// A value of -1 means idle; Update only counts when the counter is zero or more.
    /// </summary>
    float counter = -1;
   
    float counterRocket;
    bool rocketReset = true;
    Transform transGo;
    public Animator animator;
    public bool isOffsetFoot;
	public bool noSpawn = true;

	public void OnDespawned() {
        counter = -1;
    }

    void ShootProjectile(GameObject which) {
        transGo = PoolManager.Pools["Assets"].Spawn(which).transform;
        Persistence.AddSpawn(transGo);
        // Parenting under SPAWNATTACH lets broadcasts such as ExplodeBossProjectiles reach the
        // shot.
        transGo.parent = Persistence.SPAWNATTACH;
        transGo.position = transform.position;
        transGo.rotation = transform.rotation;
    }

    /// <summary>
    /// Stops the boss spawning.
    /// </summary>
    public void StopBossSpawning() {
        noSpawn = true;
    }

    /// <summary>
    /// Starts the shooting.
    /// </summary>
    public void StartShooting() {
        noSpawn = false;
        // An offset foot starts at 0.3, so it fires 0.3 seconds before the other foot and the two
        // then alternate.
        if (isOffsetFoot)
            counter = spawnWait * 0.5f;
        else
            counter = 0;
        if (animator != null)
            animator.ForceStateNormalizedTime(0);
    }

    void Update() {
		if (noSpawn)
			return;
        if (counter >= 0) {
            counter += Time.deltaTime;
            if (counter >= spawnWait) {
                rocketReset = true;
                // Subtracting the interval keeps the leftover time, so a reading of 0.65 becomes
                // 0.05 and the rhythm does not drift.
                counter = counter - spawnWait;
                if (GRND.SeedRange(0, 3) < 2)
                    ShootProjectile(PoolHelper.Instance.bossVehicle);
                else if (GRND.SeedRange(0, 4) < 3)
                    ShootProjectile(PoolHelper.Instance.bossProjectile);
                else
                    ShootProjectile(PoolHelper.Instance.bossPeople);
            }
        }
    }
}
