/*
 * Drives a pooled car forward at a random speed between myMinSpeed and myMaxSpeed and slows it to
 * match a slower car it bumps. Init must follow each spawn; until then, or once the spawner is
 * gone, the car despawns itself from the "Assets" pool. Touching another car within 0.15 s of
 * Init, or reaching the spawner's despawner trigger, also despawns it.
 */
using UnityEngine;
using PathologicalGames;

public class Traffic : MonoBehaviour {
	public TrafficSpawner mySpawner;
	[HideInInspector]
	public float mySpeed;

	float myForcedSpeed;
	float myspawnIntoAnotherCarCounter;
	Transform trans;
	bool initialised;
	int cnt;
	Rigidbody rb;
	Traffic otherTraffic;

	public float myMinSpeed = 9f;
	public float myMaxSpeed = 12f;
	
	float myForcedSpeedWait = 2f;
	float myForcedSpeedWaitCounter = -1f;

	public void Init(TrafficSpawner trafficSpawner){
		if(trafficSpawner == null){
			// Init still finishes afterwards; Update then despawns again because mySpawner is
			// null.
			DoDespawn();
		}

		rb = GetComponent<Rigidbody>();

		// -1 means no forced speed.
		myForcedSpeed = -1;
		trans = transform;
		mySpawner = trafficSpawner;
		mySpeed = 5;
		myForcedSpeedWaitCounter = -1;

		myspawnIntoAnotherCarCounter = 0;

		initialised = true;
		mySpeed = GRND.Range(myMinSpeed, myMaxSpeed);
	}

	void Update () {

		if(mySpawner == null || !initialised){
			DoDespawn();
			return;	
		}

		myspawnIntoAnotherCarCounter += Time.deltaTime;
		
		if(myForcedSpeed != -1){
			if(mySpeed >myForcedSpeed){
				// Speed drops 2% per frame, then snaps to the forced speed: from 12 behind a 9 car
				// it takes 15 frames.
				mySpeed *= 0.98f;
			}else{
				mySpeed = myForcedSpeed;
			}
		}
		
		// The whole velocity is overwritten each frame, so collision pushes don't carry over.
		rb.velocity = trans.forward * mySpeed;		
	}

	void OnCollisionEnter(Collision col){
		if(!initialised){
			DoDespawn();
			return;
		}

		otherTraffic = col.gameObject.GetComponent<Traffic>();
		if(otherTraffic != null){
			// A touch this soon after Init is taken as spawning inside another car.
			if(myspawnIntoAnotherCarCounter < 0.15f){
				DoDespawn();
				return;
			}
			// Only a slower speed is adopted, and it stays until the next Init.
			if(otherTraffic.mySpeed < mySpeed){
				myForcedSpeed = otherTraffic.mySpeed;
			}
		}
	}

	void OnTriggerEnter(Collider col){
		if(!initialised){
			DoDespawn();
			return;
		}

		if(col.transform == mySpawner.myDespawner){
			DoDespawn();
		}
	}

	void DoDespawn(){
		initialised = false;

		// The check lets DoDespawn be called repeatedly without despawning an instance the pool no
		// longer holds.
		if(PoolManager.Pools["Assets"].IsSpawned(transform)){
			PoolManager.Pools["Assets"].Despawn(transform);
		}
	}
}
