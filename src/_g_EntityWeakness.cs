/*
 * A weak point that pulses on one sequencer step and takes damage from projectiles and torpedoes.
 * When its health runs out, it unregisters, destroys itself and tells its parent through
 * WeaknessDie.
 */
using UnityEngine;

public class _g_EntityWeakness : MonoBehaviour, iEntity
{

	public int myStep;
	public string instrument = "Beem";

	bool triggered;
	StepSequencer sequencer;
	Vector3 startScale;

	#region iEntity implementation

	public GameObject go {
		get;
		set;
	}

	#endregion
	float health;
	bool kill;

	string queueSound = string.Empty;
	// Use this for initialization
	void Start ()
	{
		health = 100;
		startScale = transform.localScale;
		sequencer = GameObject.Find ("Main").GetComponent<StepSequencer> ();
		sequencer.RegisterStepUpdate (this);
		// Lets the parent count this weak point; WeaknessDie later lowers that count.
		SendMessageUpwards ("WeaknessRegister");
	}
	
	// Update is called once per frame
	void Update ()
	{
	}


	public void StepUpdate (float offset, int step)
	{
		if (triggered) {
			triggered = false;
			transform.localScale = startScale;
		}
	
		// Unlike the boss's modulo test, this matches one step number, so the weak point pulses
		// once per cycle and doubles its scale for a single step.
		if (step == myStep) {
			triggered = true;
			transform.localScale = (startScale * 2);
		
			SoundManager.Instance.BeatPlay (instrument, offset);       
		}
	
	
		// Hit sounds are queued and played on the next step so that they land on the beat.
		if (queueSound != string.Empty) {
			SoundManager.Instance.BeatPlay (queueSound, offset);
			queueSound = string.Empty;
		}
		
		if (kill) {
			StepSequencer.Instance.RemoveFromStepUpdate (this);
			Destroy (gameObject);
			// Destroy takes effect at the end of the frame, so the message still reaches the
			// parent.
			SendMessageUpwards ("WeaknessDie");
		}
	}
	
	void OnTriggerEnter (Collider col)
	{
		if (col.gameObject.CompareTag ("projectile")) {
			// A projectile costs 25 of the 100 health, so the fourth one kills; a torpedo kills at
			// once. On a fatal projectile hit, checkForHealth replaces the queued bass with crash.
			health = health - 25;
			Destroy (col.gameObject);
			queueSound = "bass";
			
		}
		if (col.gameObject.CompareTag ("torpedo")) {        
			health = health - 100;
			Destroy (col.gameObject);
		}
		checkForHealth ();
	}
	
	void checkForHealth ()
	{
		if (health <= 0) {
			kill = true;
			queueSound = "crash";
		}
	}
	
}
