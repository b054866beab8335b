/*
 * Shakes this object's position, and optionally its rotation, around the world position captured
 * in Awake. Each Start method sets an intensity and a per-frame decay, and Update subtracts the
 * decay every frame while the intensity is positive. Duration is therefore counted in frames, not
 * time. KillShake stops the shake and puts the object back.
 */
using UnityEngine;

public class _c_Shake : MonoBehaviour
{
	private Vector3 originPosition;
	private Quaternion originRotation;

	private float shake_decay;
	public float SetShake_decay = 0.01f;

	private float shake_intensity;
	public float SetShake_intensity = 1;
	
	
	public bool useRotation = false;
	
	private Vector3 startPosition;
	
	private static _c_Shake _instance;
	
	public static _c_Shake Instance {
		get {
			if(_instance == null) {
				_instance = FindObjectOfType(typeof(_c_Shake)) as _c_Shake;
			}
			return _instance;
		}
	}
	
	void Awake()
	{
		startPosition = transform.position;
	}
	
	void LateUpdate ()
	{
		
	}
	
	public void Update () 
	{	
		UpdateShake();
	}
	
	public void KillShake()
	{
		transform.position = startPosition;
		shake_intensity = 0;
	}
	
	void UpdateShake () {
		if(shake_intensity > 0){
			// Resetting first keeps offsets from adding up; while shaking, any movement since
			// Awake is overridden.
			transform.position = startPosition;
			transform.position += Random.insideUnitSphere * shake_intensity;
			
			
			if(useRotation){
				
				// Each component of the rotation saved at start is offset by up to 0.2 times the
				// intensity.
				transform.rotation = new Quaternion(
					originRotation.x + GRND.Range(-shake_intensity,shake_intensity)* .2f,
					originRotation.y + GRND.Range(-shake_intensity,shake_intensity)* .2f,
					originRotation.z + GRND.Range(-shake_intensity,shake_intensity)* .2f,
					originRotation.w + GRND.Range(-shake_intensity,shake_intensity)* .2f);
			}
			
			// The last jittered position remains after the intensity runs out; only KillShake
			// restores startPosition.
			shake_intensity -= shake_decay;
		}
	}
	
	
	public void StartShake (float intensity, float decay) 
	{
		originPosition = transform.position;
		originRotation = transform.rotation;
		shake_intensity = intensity;
		shake_decay = decay;
	}
	
	public void StartTremmorShake () 
	{
		originPosition = transform.position;
		originRotation = transform.rotation;
		shake_intensity = SetShake_intensity*.05f;
		shake_decay = 0.0005f;
	}
	
	public void StartSimpleShake () 
	{
		originPosition = transform.position;
		originRotation = transform.rotation;
		
		// With the defaults of 1 and 0.01, this lasts 100 frames.
		shake_intensity =SetShake_intensity;
		shake_decay = SetShake_decay;
	}
	
	public void StartTinyShake () 
	{
		originPosition = transform.position;
		originRotation = transform.rotation;
		
		shake_intensity =SetShake_intensity*0.5f;
		shake_decay = SetShake_decay;
	}
	
	public void StartDoubleShake () 
	{
		originPosition = transform.position;
		originRotation = transform.rotation;
		
		shake_intensity =SetShake_intensity;
		// Same strength as the simple shake but a quarter of the decay, so 400 frames with the
		// defaults.
		shake_decay = SetShake_decay*0.25f;
	}
	
	public void StartSlowMoShake () 
	{	
		originPosition = transform.position;
		originRotation = transform.rotation;
	
		shake_intensity = SetShake_intensity*0.50f;
		// With the defaults, intensity 0.5 and decay 0.0008 give about 625 frames.
		shake_decay = SetShake_decay*0.08f;
	}
	
	public void StartStrongShake () 
	{	
		originPosition = transform.position;
		originRotation = transform.rotation;
	
		shake_intensity = SetShake_intensity*1.4f;
		// With the defaults, 1.4 falling by 0.001 per frame gives about 1400 frames.
		shake_decay = SetShake_decay*0.1f;
	}
	
	public void StartBossHitShake () 
	{	
		originPosition = transform.position;
		originRotation = transform.rotation;
	
		shake_intensity = SetShake_intensity*0.6f;
		shake_decay = SetShake_decay*0.2f;
	}
}
