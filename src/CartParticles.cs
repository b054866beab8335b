/*
 * Singleton wrapper that turns emission of its particle system on or off.
 */
using UnityEngine;

public class CartParticles : MonoBehaviour 
{
	
	ParticleSystem parts;
	
	
	private static CartParticles _instance;
	
	public static CartParticles Instance {
		get {
			if(_instance == null) {
				_instance = FindObjectOfType(typeof(CartParticles)) as CartParticles;
			}
			return _instance;
		}
	}

	void Awake()
	{
		parts = GetComponent<ParticleSystem>();

	}
	
	public void SetParticles(bool mode)
	{
		// Switching on also bursts 500 particles at once; switching off leaves live particles
		// alone.
		parts.enableEmission = mode;
		
		if(mode == true)
			parts.Emit(500);
	}
}
