/*
 * Moves a pooled wave of obstacles along the x axis each physics step and handles its spawn,
 * collisions and despawn. A root object (waveRoot) collects its SubSpawners on Awake, while each
 * non-root child registers with its parent's script and gets a WaveRigidbodies component unless
 * the parent keeps everything parented. When the spawner calls InitCall on the root, ParentStart
 * sets up the root's body and then starts each "LANE" child through KidsCall. Those kids either
 * detach to Persistence.SPAWNATTACH as separate bodies or remove their own movement. FixedUpdate
 * sets velocity from Control's shared speeds and ends the wave when an object falls or passes
 * Control, and DoDespawn on the root resets the kids and returns the root to the "Game" pool.
 */
using UnityEngine;
using System.Collections.Generic;


public class WaveMovement : MonoBehaviour
{
	private Transform mainTrans;
	public Vector3 speed = new Vector3(20.0f, 0, 0);
	private Transform trans;
	[HideInInspector]
	public bool slowMode;   //set in propsSpawner as which is normal / slow

	private int mywave;
	/// <summary>
	/// Stays -1 until SpawnAll gives it the next Spawner.VEHIC_ID; the parity of that id chooses
	/// the slow or fast half in SetMixedSlowMode.
	/// </summary>
	private int myVehicID = -1;

	public bool initialised;
	public bool tumbling;
	public bool doNotRegister; //so you can have non wavemanager moving stuff in bg (ice level)
	public bool keepParented; // keeps all objects in prefab parented & doesnt rb them -> eg chopper prefab moves as single rb object - also sets waveroot to not manually wave pool on spawn

	public bool speedMixPossible;  //make sure true for slow&fast mix vehicles & blockparents & manualplacedbombs
	public bool IAMCOIN;


	private int parentHack;
	/// <summary>
	/// Ensures each spawn calls Control.Instance.RegisterWave at most once; InitCall and KidsCall
	/// reset it.
	/// </summary>
	private bool hasRegistered;
	private Spawner.SpawnMode mySpawnMode;

	private Vector3 downForce = new Vector3(0, 100, 0);
	private bool gravUse = true;
	private bool rampContact;

	private float myPitch;
	private Transform transGo;

	//splitarms
	private Transform myWaveParent;
	public WaveMovement myWaveParentScript;
	/// <summary>
	/// Filled by RegisterKids from each child's Awake; either the root's Awake or the first kid to
	/// register creates it, whichever runs first.
	/// </summary>
	private List<WaveMovement> waveKids;

	public bool waveRoot;
	public Rigidbody rb;

	public bool deactivated;

	private bool fullyInactive;
	public bool lanePause;
	public bool overrideMovement;
	public Vector3 overrideSpeed;

	public float bombForceFactor = 1f;

	private int waveRBCount;
	public string hitString = "";

	private List<SubSpawner> subSpawners;
	private Transform[] allChildren;
	private List<WaveRigidbodies> waveRBs;
	private ChooseACar chooseCar;

	private WaveMovement kid;

	/// <summary>
	/// X comes from the chosen wave speed, while y and z keep the rigidbody's current velocity so
	/// gravity and bomb hits still act.
	/// </summary>
	private Vector3 localSpeed;
	private Vector3 exploForce;

	private GameObject debrisGo;

	/// <summary>
	/// Calls InitPooling on every ObjectsClass under this object, itself included, and keeps each
	/// one's SubSpawner. SubSpawnerSpawning and DespawnObjects walk this list later, so it must
	/// exist before ParentStart runs.
	/// </summary>
	void DoInitWavePooling ()
	{
		subSpawners = new List<SubSpawner> ();

		allChildren = GetComponentsInChildren<Transform> ();
		ObjectsClass obj; 

		foreach (Transform child in allChildren) {
			obj = child.GetComponent<ObjectsClass> ();
			if (obj != null) {
				obj.InitPooling ();
				subSpawners.Add (obj.GetSubSpawner ());
			}
		}
	}

	void Awake ()
	{
		trans = transform;
		rb = GetComponent<Rigidbody> ();
		// The body is made kinematic here so a pooled respawn stays still until InitCall or
		// KidsStart makes it dynamic again.
		MakeWaveRBKinematic ();

		if(Control.Instance != null)
		mainTrans = Control.Instance.transform;

		gameObject.layer = 10;

		if (waveRoot) {
			// A kid may wake first and have registered already.
			if (waveKids == null)
				waveKids = new List<WaveMovement> ();
			DoInitWavePooling ();
			// The root points at itself, so code that reads overrideSpeed or bombForceFactor
			// through myWaveParentScript works the same for roots and kids.
			myWaveParentScript = this;
		} else {
			myWaveParent = trans.parent;
			myWaveParentScript = myWaveParent.GetComponent<WaveMovement> ();
			myWaveParentScript.RegisterKids (this);
			overrideMovement = myWaveParentScript.overrideMovement;

			//frig befor onpool (as wave rigidbodies are not spawned at this point)
			//hence this 'new spawn'
			waveRBs = new List<WaveRigidbodies> ();
			// Under a kept-parented root the kid keeps an empty waveRBs list, so DoKidsDespawn
			// does nothing for it.
			if (myWaveParentScript.keepParented)
				return;
			WaveRigidbodies waveRB = GetComponent<WaveRigidbodies> ();
			if (waveRB == null)
				waveRB = gameObject.AddComponent<WaveRigidbodies> ();
			waveRB.InitWaveRB ();
			waveRBs.Add (waveRB);
		}
	}

	public void RegisterKids (WaveMovement waveKid)
	{
		if (waveKids == null)
			waveKids = new List<WaveMovement> ();
		waveKids.Add (waveKid);
	}



	/// <summary>
	/// Spawner entry point; only the root acts on it, and kids are started later from ParentStart.
	/// SpawnAll runs last so that CheckSlowMode sees the new mySpawnMode.
	/// </summary>
	public void InitCall (Spawner.SpawnMode spawnMode)
	{
		hitString = "";
		//for main parent to call & start children
		if (!waveRoot)
			return;
		mainTrans = Control.Instance.transform;
	
		hasRegistered = false;
		deactivated = false;
		initialised = true;
		mySpawnMode = spawnMode;


		//method for mixing prefabs
		if (GetComponent<PickLongShort> () != null)
			GetComponent<PickLongShort> ().LongShortPick (mySpawnMode);

		//spawn happens bfore pool, so need to do this manually
		if (rb != null)
			rb.useGravity = true;

		if (mySpawnMode == Spawner.SpawnMode.coinWave)
			IAMCOIN = true;

		ParentStart ();
		SpawnAll ();
	}



	/// <summary>
	/// Makes the root's body dynamic with mass 1500, starts the lane kids, then runs sub-spawner
	/// pooling and any DoManualWavePooling receiver.
	/// </summary>
	private void ParentStart ()
	{
		fullyInactive = false;
		hitString = "";

		if (Persistence.SPAWNATTACH != null)
			trans.parent = Persistence.SPAWNATTACH;

		if (GetComponent<RandomLaneOffsets> () != null)
			GetComponent<RandomLaneOffsets> ().DoOffsets ();


		if (rb != null) {
			rb.mass = 1500.0f;
			rb.isKinematic = false;
		}
		gravUse = true;

	

		// A kept-parented root moves as one body under gravity and registers the wave itself.
		// Otherwise the root loses gravity, moves to layer 16 and sets doNotRegister, which leaves
		// the registering to its detached kids.
		if (keepParented) {
			if (!doNotRegister && !hasRegistered) {
				hasRegistered = true;
				Control.Instance.RegisterWave ();
			}
			if (rb != null )
				rb.interpolation = RigidbodyInterpolation.Interpolate;
		} else {
			//not kept parented and using rb
			if (rb != null) {
				rb.useGravity = false;
				gravUse = false;
				rb.interpolation = RigidbodyInterpolation.Interpolate;
			}
			gameObject.layer = 16;
			doNotRegister = true;
		}

		GameObject go;
		// The loop counts down because a detaching kid is reparented to SPAWNATTACH and drops out
		// of this transform's children; counting up would skip the child that shifts into its
		// index.
		for (int lp = transform.childCount - 1; lp >= 0; lp--) {
			go = trans.GetChild (lp).gameObject;
			if (go.name.Contains ("LANE")) {
				kid = go.GetComponent<WaveMovement> ();
				// ChooseACar runs before KidsCall so the chosen car variant is in place when the
				// kid starts.
				if (kid != null) {
					chooseCar = go.GetComponent<ChooseACar> ();
					if (chooseCar != null)
						chooseCar.DoChoseCar ();
					kid.KidsCall (keepParented, mySpawnMode);
				}
			}
		}

		SubSpawnerSpawning ();
		//spawner object write in here for manual pool (if not kept parented / already automatically done)
		SendMessage ("DoManualWavePooling", SendMessageOptions.DontRequireReceiver);

	}



	private void SubSpawnerSpawning ()
	{
		int count = subSpawners.Count;
		for (int index = 0; index < count; index++) {
			subSpawners [index].DoSubSpawnerSubPooling ();
		}
	}


	/// <summary>
	/// Each call takes a new global id. For example, if Spawner.VEHIC_ID was 7, this object gets
	/// the even id 8.
	/// </summary>
	public void SpawnAll ()
	{
		rampContact = false;
		mywave = Control.wave;
		gameObject.tag = "Enemy";
		Spawner.VEHIC_ID++;
		myVehicID = Spawner.VEHIC_ID;

		CheckSlowMode ();
	}

	/// <summary>
	/// keepParented is cleared first and then set only from the parent's flag, so a pooled kid
	/// never carries an old value into a new spawn.
	/// </summary>
	public void KidsCall (bool kParented, Spawner.SpawnMode spawnMode)
	{
		hitString = "";
		//for main parent to call & start children
		if (waveRoot)
			return;



		mainTrans = Control.Instance.transform;
	
		deactivated = false;
		initialised = true;
		hasRegistered = false;

		mySpawnMode = spawnMode;
		bombForceFactor = myWaveParentScript.bombForceFactor;


		//frig
		keepParented = false;
		if (rb != null)
			rb.useGravity = true;

		if (mySpawnMode == Spawner.SpawnMode.coinWave)
			IAMCOIN = true;

		if (kParented)
			keepParented = true;

		if (GetComponent<PickLongShort> () != null)
			GetComponent<PickLongShort> ().LongShortPick (mySpawnMode);

		KidsStart ();
		SpawnAll ();
	}

	/// <summary>
	/// Destroy on a component is deferred to the end of the frame, so a kept-parented kid still
	/// finishes SpawnAll in KidsCall. After that it has no body or script of its own and rides with
	/// the root.
	/// </summary>
	private void KidsStart ()
	{
		hitString = "";
		mainTrans = Control.Instance.transform;

		if (keepParented) {
			if (rb != null)
				Destroy (rb);
			Destroy (this);
			return;
		}

		trans.parent = Persistence.SPAWNATTACH;

		if (rb != null) {
			rb.isKinematic = false;
			rb.mass = 1500.0f;
			rb.interpolation = RigidbodyInterpolation.Interpolate;
		}


		// Each detached kid registers separately with Control, since a non-kept root has marked
		// itself doNotRegister.
		if (!doNotRegister && !hasRegistered) {
			hasRegistered = true;
			Control.Instance.RegisterWave ();
		}

		//without this, the objectsclasses are not inited, and spawner objects are not called
		SendMessage ("DoManualWavePooling", SendMessageOptions.DontRequireReceiver);
	}




	/// <summary>
	/// Speed comes from the override or from the slow/fast choice, and a coin wave uses twice the
	/// base speed. lanePause is applied last, so it zeroes the speed in every case. Kids read the
	/// root's overrideSpeed every step, so changing it on the root steers the whole wave.
	/// </summary>
	void FixedUpdate ()
	{
		if (deactivated)
			return;
		if (initialised == false) {
			return;
		}
	

		if (!overrideMovement) {
			if (slowMode) {
				speed = Control.baseSpeed;
			} else {
				speed = Control.WAVESPEED;
			}

			if (mySpawnMode == Spawner.SpawnMode.coinWave)
				speed = Control.baseSpeed * 2;

		} else {
			//if overriding movement & NOT MAIN PARENT, pass the main parents override speed down to children
			if (!waveRoot) {
				speed = myWaveParentScript.overrideSpeed;
			} else {
				speed = overrideSpeed;
			}
		}

		if (lanePause)
			speed = new Vector3 (0, 0, 0);



		// Every non-coin object writes this shared value, so the last one to run FixedUpdate in a
		// step decides it.
		if (!IAMCOIN)
			Control.REALSPEED = speed;


		localSpeed = new Vector3 (speed.x, rb.velocity.y, rb.velocity.z);

		rb.velocity = localSpeed;

		if (mainTrans == null) {
			mainTrans = Control.Instance.transform;
		}
		// For example, with Control at x = 100, an object at x = 131 ends. Setting deactivated
		// stops later steps, so this runs once: coins go back to the pool, and registered objects
		// tell Control the wave ended.
		if (trans.position.y < -2 || trans.position.x > mainTrans.position.x + 30) {
			deactivated = true;
			if (IAMCOIN)
				DoDespawn ();
			else if (!doNotRegister) {
				Control.Instance.EndWave ();
			}
		}


	}


	private void MakeWaveRBKinematic ()
	{
		//so it works on pool respawn -- its converted to normal rb when spawned
		if (rb != null) {
			rb.isKinematic = true;
		}
	}

	/// <summary>
	/// Seed 1 slows even ids and seed 2 slows odd ones. For example, id 8 with seed 1 is slow and
	/// id 9 with seed 1 is fast; any other seed leaves both fast.
	/// </summary>
	public void SetMixedSlowMode (int seed)
	{
		//never for waveroots
		if (waveRoot)
			return;
		//which vehicle: 0/1 = spawner.vehic %2 = 0   seed = 1 or 2
		if (myVehicID % 2 == 0) {
			if (seed == 1) {
				slowMode = true;
			} else {
				slowMode = false;
			}
		} else {
			if (seed == 2) {
				slowMode = true;
			} else {
				slowMode = false;
			}
		}
	}

	/// <summary>
	/// Because SetMixedSlowMode returns early for roots, a root in slowMix mode stays at the reset
	/// value false.
	/// </summary>
	public void CheckSlowMode ()
	{
		slowMode = false;
		if (mySpawnMode == Spawner.SpawnMode.slow) {
			slowMode = true;
		}
		if (mySpawnMode == Spawner.SpawnMode.slowMix) {
			SetMixedSlowMode (Spawner.CURRENTSLOWDOWSEED);
		}
	}

	/// <summary>
	/// Collisions set myPitch to a random value from 0.5 to 2; passing false overwrites it with 1
	/// before playing.
	/// </summary>
	public void SoundPlay (string mytype, bool usePitch)
	{
		if (usePitch == false)
			myPitch = 1;

		SoundManager.Instance.BeatPlay (mytype, 0, myPitch);
	}

	private void SetHitString (string which)
	{
		hitString = which;
	}

	/// <summary>
	/// Ramp and bomb hits each spawn debris from the "Game" pool at the other object's position,
	/// add it to Persistence and parent it under SPAWNATTACH.
	/// </summary>
	private void OnCollisionEnter (Collision col)
	{
		if (fullyInactive)
			return;

		if (col.gameObject.CompareTag ("ramp")) {
			myPitch = GRND.Range (0.5f, 2f);

			rampContact = true;

			SoundPlay ("newJumpC01", true);
			SoundPlay ("die02", true);


			//col, spawn ramp debris!
			transGo = PathologicalGames.PoolManager.Pools ["Game"].Spawn (PoolHelper.Instance.morePropsDebris.transform);
			Persistence.AddSpawn (transGo);
			transGo.position = col.gameObject.transform.position;
			transGo.parent = Persistence.SPAWNATTACH;



			//react offset call with ramp position was accurateer for some reason
			BroadcastMessage ("CallBeenHit", 0.33f, SendMessageOptions.DontRequireReceiver);

			SetHitString ("ramp");
		}


		//bomb contact
		if (col.gameObject.CompareTag ("bomb")) {
			myPitch = GRND.Range (0.5f, 2f);

			rampContact = true;
			GameObject.Find ("MainCamera").SendMessage ("StartSimpleShake");

			SoundPlay ("die02", true);

			//col, spawn ramp debris!
			transGo = PathologicalGames.PoolManager.Pools ["Game"].Spawn (PoolHelper.Instance.morePropsDebris.transform);
			Persistence.AddSpawn (transGo);
			transGo.position = col.gameObject.transform.position;
			transGo.parent = Persistence.SPAWNATTACH;


			transGo = PathologicalGames.PoolManager.Pools ["Game"].Spawn (PoolHelper.Instance.bombExplosion.transform);
			Persistence.AddSpawn (transGo);
			transGo.position = col.gameObject.transform.position;
			transGo.parent = Persistence.SPAWNATTACH;

			SetHitString ("bomb");

			//do real force
			if (Random.Range (0, 3) == 0) {
				// The upward force is 800 to 1000 times the mass, scaled by bombForceFactor, and
				// quartered on one roll in three (integer Range gives 0, 1 or 2). For example,
				// mass 1500, a roll of 900 and factor 1 give 1,350,000, or 337,500 when reduced.
				exploForce = new Vector3 (0, GRND.Range (800, 1000) * rb.mass, 0) * bombForceFactor * 0.25f;
			} else {
				exploForce = new Vector3 (0, GRND.Range (800, 1000) * rb.mass, 0) * bombForceFactor;
			}
			BroadcastMessage ("CallBeenHit", 1f, SendMessageOptions.DontRequireReceiver);  //message to added comp. if ya want

			Vector3 fPos = col.transform.position;
			// Zeroing y puts the force at ground level below the bomb, off the centre of mass, so
			// the body tips as well as lifts.
			fPos.y = 0;
			rb.AddForceAtPosition (exploForce, fPos);

		}

	}

	private void DespawnObjects ()
	{
		int count = subSpawners.Count;
		for (int index = 0; index < count; index++) {
			subSpawners [index].ObjectWaveRemove ();
		}
	}

	/// <summary>
	/// Only roots act: each kid's wave rigidbodies are reset, lane offsets are undone and
	/// sub-spawner objects are removed before ManualWaveRemove is broadcast.
	/// </summary>
	public void ReassembleWave ()
	{
		if (waveRoot) {
			int count = waveKids.Count;
			for (int index = 0; index < count; index++) {
				waveKids [index].DoKidsDespawn ();
			}

		
			if (GetComponent<RandomLaneOffsets> () != null) {
				GetComponent<RandomLaneOffsets> ().ResetLaneOffsets ();
			}
		
			DespawnObjects ();
			BroadcastMessage ("ManualWaveRemove", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Stops and freezes the root body before despawning so it starts still on respawn; the
	/// IsSpawned check keeps a second call from despawning twice.
	/// </summary>
	public void DoDespawn ()
	{
		hitString = "";
		if (waveRoot) {
			hitString = "";
			MakeWaveRBKinematic ();
		
			rb.velocity = Vector3.zero;
			rb.angularVelocity = Vector3.zero;

			ReassembleWave ();
			if (PathologicalGames.PoolManager.Pools ["Game"].IsSpawned (transform))
				PathologicalGames.PoolManager.Pools ["Game"].Despawn (transform);
		}

	}

	public void DoKidsDespawn ()
	{
		waveRBCount = waveRBs.Count;
		for (int lp = 0; lp < waveRBCount; lp++) {
			waveRBs [lp].ResetWaveRB ();
		}
	}


	/// <summary>
	/// Gives every child the ice physic material on its capsule or box collider, clears its static
	/// flag and tags it "Enemy".
	/// </summary>
	void IceColliders ()
	{
		allChildren = GetComponentsInChildren<Transform> ();
		foreach (Transform child in allChildren) {
			child.gameObject.isStatic = false;
			child.tag = "Enemy";
			if (child.GetComponent<CapsuleCollider> () != null)
				child.GetComponent<CapsuleCollider> ().material = MaterialProvider.Instance.iceMaterial;
			if (child.GetComponent<BoxCollider> () != null)
				child.GetComponent<BoxCollider> ().material = MaterialProvider.Instance.iceMaterial;
		}
	}

	/// <summary>
	/// Does nothing unless tumbling is set; otherwise it clears angular drag, switches child
	/// colliders to rubber and spins the root about z at -4000 times its mass.
	/// </summary>
	void MakeTumblers ()
	{
		if (tumbling == false)
			return;
		allChildren = GetComponentsInChildren<Transform> ();
		if (rb != null) {
			rb.angularDrag = 0;
		}
		foreach (Transform child in allChildren) {
			child.gameObject.isStatic = false;
			child.tag = "Enemy";
			if (child.GetComponent<CapsuleCollider> () != null)
				child.GetComponent<CapsuleCollider> ().material = MaterialProvider.Instance.rubberMaterial;
			if (child.GetComponent<BoxCollider> () != null)
				child.GetComponent<BoxCollider> ().material = MaterialProvider.Instance.rubberMaterial;
			if (child.GetComponent<Rigidbody> () != null) {
				child.GetComponent<Rigidbody> ().angularDrag = 0;
			}
		}
		rb.angularVelocity = new Vector3 (0, 0, -4000 * GetComponent<Rigidbody> ().mass);

	}
}
