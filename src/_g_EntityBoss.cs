/*
 * Moves a rhythm entity that pushes itself forward on beats of a StepSequencer and plays a sample
 * on each pulse. Start picks a sample set, fills a 16-step pattern and registers with the
 * sequencer. Update keeps a helper object one unit ahead along the velocity, and StepUpdate
 * applies thrust and sound every myStep steps. Touching an enemy destroys the entity, touching an
 * exit removes it on the next step, and a resting "sheep" that this entity enters is launched with
 * this entity's velocity.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class _g_EntityBoss : MonoBehaviour, iEntity
{

	public int myStep;
	public int turnStep;
	bool triggered;
	string[] instruments = new string[7];
	string[] DnB = new string[16];
	string[] DnBSamples = new string[4];
	float stepRotate;
	int myInstrument;
	public float maxSpeed = 9999;
	public float thrust = 100;
	public Vector3 startSpeed = new Vector3 ();
	StepSequencer sequencer;
	int weaknesses;
	bool kill;
	GameObject myLookAt;
	Vector3 lookAtPos;
	GameObject payload;

	#region iEntity implementation

	public GameObject go {
		get;
		set;
	}

	#endregion
	// Use this for initialization

	bool exitFound;

	void Start ()
	{

		// Sample set: 0 uses the drum samples and 1 the jazz piano. For any other value DnBSamples
		// stays empty, and StepUpdate uses the single instrument only when the value is 2.
		int samples = GRND.Range (0, 3);
		if (samples == 0) {
			DnBSamples [0] = "1X_drums";
			DnBSamples [1] = "2X_drums";
			DnBSamples [2] = "3X_drums";
			DnBSamples [3] = "4X_drums";
		}
		if (samples == 1) {
			DnBSamples [0] = "1_jazzpiano";
			DnBSamples [1] = "2_jazzpiano";
			DnBSamples [2] = "3_jazzpiano";
			DnBSamples [3] = "4_jazzpiano";
		}
		soundType = samples;
	
		// Each of the 16 steps gets one sample from the chosen set.
		for (int i = 0; i < DnB.Length; i++) {         
			DnB [i] = DnBSamples [GRND.Range (0, DnBSamples.Length)];
		}
	
		instruments [0] = "1_808kick4_cnv";
		instruments [1] = "2_bd_si2_4";
		instruments [2] = "2_hihat mpc short4_cnv";
		instruments [3] = "4_premier kick 2_cnv";
		instruments [4] = "5_hihat mpc full1_cnv";
		instruments [5] = "2_bd_si2_4";
		instruments [6] = "3_bd_si2_3";





		myInstrument = GRND.Range (0, instruments.Length);

		payload = gameObject.transform.FindChild ("ship").gameObject;

		// This is integer division, so a turnStep of 7 gives 51, not 51.4.
		stepRotate = 360 / turnStep;

		sequencer = GameObject.Find ("!MAIN").GetComponent<StepSequencer> ();
		sequencer.RegisterStepUpdate (this);

		myLookAt = new GameObject ();
		myLookAt.transform.parent = GameObject.Find ("!MAIN").transform;

		GetComponent<Rigidbody> ().velocity = startSpeed;

		payload.GetComponent<Renderer> ().material.color = Color.red;
	
		Init ();
	}

	void Init ()
	{
		// Sets the pulse interval: with myStep 4, StepUpdate acts on steps 0, 4, 8 and 12.
		myStep = GRND.Range (1, 16);
		
	}

	
	// Update is called once per frame
	void Update ()
	{
		// lookAtPos is a unit vector along the velocity and also sets the thrust direction in
		// StepUpdate.
		lookAtPos = GetComponent<Rigidbody> ().velocity.normalized;
		myLookAt.transform.position = transform.position + lookAtPos;

		Debug.DrawRay (gameObject.transform.position, lookAtPos, Color.red);
	}

	int soundType;

	public void StepUpdate (float offset, int step)
	{

		// The exit is handled here rather than in OnTriggerEnter so that the exit sound plays at
		// this step's offset.
		if(exitFound){
			
			gameObject.GetComponent<Collider>().enabled = false;
			SoundManager.Instance.BeatPlay("exit1",offset);
			StepSequencer.Instance.RemoveFromStepUpdate(this);
			Destroy(gameObject);
			return;
		
		}


		// The red flash lasts one step; the next call turns it back to white.
		if (triggered) {
			triggered = false;
			payload.GetComponent<Renderer> ().material.color = Color.white;
		}	
	
		// A resting entity never pulses and waits for another entity to launch it.
		if (GetComponent<Rigidbody> ().velocity.magnitude == 0)
			return;

	
		if (step % myStep == 0) {
			triggered = true;
			payload.GetComponent<Renderer> ().material.color = Color.red;

			// The force scales with mass, so every entity gets the same acceleration for a given
			// thrust.
			Vector3 heading = lookAtPos * (thrust * GetComponent<Rigidbody> ().mass);
			gameObject.GetComponent<Rigidbody> ().AddForce (heading);
			
		
			// DnB[step] needs step to stay below 16.
			if (soundType != 2)
				SoundManager.Instance.BeatPlay (DnB [step], offset);
			else
				SoundManager.Instance.BeatPlay (instruments [myInstrument], offset);
		}

	}
	
	public void WeaknessDie ()
	{	
		// weaknesses counts the child weak points registered through SendMessageUpwards; reaching
		// zero sets kill.
		weaknesses--;
		if (weaknesses <= 0)
			kill = true;
	}

	public void WeaknessRegister ()
	{
		weaknesses++;
	}

	public void OnTriggerEnter (Collider col)
	{

		if (col.gameObject.CompareTag ("sheep")) {
			// Only a resting entity is launched, and it takes this entity's velocity and a new
			// pulse interval.
			if (col.gameObject.GetComponent<Rigidbody> ().velocity.magnitude == 0) {
				col.gameObject.GetComponent<Rigidbody> ().velocity = gameObject.GetComponent<Rigidbody> ().velocity;
				col.gameObject.GetComponent<_g_EntityBoss> ().Init ();
			}
		}
		if (col.gameObject.CompareTag ("enemy")) {
			gameObject.GetComponent<Collider> ().enabled = false;
			StepSequencer.Instance.RemoveFromStepUpdate (this);
			Destroy (gameObject);
		}
		if (col.gameObject.CompareTag ("exit")) {
			exitFound = true;
		}
	}

	void OnDestroy ()
	{
		// The look-at helper is parented under !MAIN, so it is removed here explicitly.
		Destroy (myLookAt);
	}

	public void OnCollisionEnter (Collision col)
	{
		if (col.collider.gameObject.CompareTag ("enemy")) {
			gameObject.GetComponent<Collider> ().enabled = false;
			Instantiate (Resources.Load ("Explo"), transform.position, Quaternion.identity);
			StepSequencer.Instance.RemoveFromStepUpdate (this);
			Destroy (gameObject);
		}

	}

}
