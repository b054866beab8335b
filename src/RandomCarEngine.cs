using UnityEngine;

/// <summary>
/// Random car engine - plays a random engine sound
/// </summary>
public class RandomCarEngine : MonoBehaviour {

	void Awake(){
		// Stops the clip that played on load, so it cannot play before Start picks a random engine
		// sound.
		GetComponent<AudioSource>().Stop();		
	}

	// Use this for initialization
	void Start () {	
		GetComponent<AudioSource>().clip = MaterialProvider.Instance.engineSounds[GRND.Range(0, MaterialProvider.Instance.engineSounds.Length)];		
		GetComponent<AudioSource>().Play();
	}
}
