/*
 * Gives a bonus coin a scale from GRND.Range, a fixed spin and a damped fall, and returns it to
 * the "Assets" pool when it touches a target.
 */
using UnityEngine;

public class BonusCoinFall : MonoBehaviour {
    Rigidbody rb;
    Vector3 vel;
    float fallSlowing;
    float coinScale;
	// Use this for initialization
	void Start () {
        rb = GetComponent<Rigidbody>();
        vel = new Vector3(GRND.Range(-8.0f, 8.1f), GRND.Range(-8.0f, 8.1f), GRND.Range(-8.0f, 8.1f));
        fallSlowing = GRND.Range(0.97f, 0.85f);
		coinScale = GRND.Range(0.7f, 1.7f);
		transform.localScale *= coinScale;
    }

    void CoinDespawn() {
        // Checking IsSpawned first stops a second trigger from despawning a coin that is already
        // back in the pool.
        if (PathologicalGames.PoolManager.Pools["Assets"].IsSpawned(transform)) {
            PathologicalGames.PoolManager.Pools["Assets"].Despawn(transform);            
        }
    }

    void FixedUpdate() {    
        // Velocity shrinks geometrically, so with a factor of 0.9 it is about a third of its start
        // after ten physics steps. The spin is set again every step, so it never decays.
        rb.velocity *= fallSlowing;     
        rb.angularVelocity = vel;        
    }

    void OnTriggerEnter(Collider col) {
        if (col.CompareTag("target")) {
            CoinDespawn();
        }
    }


}
