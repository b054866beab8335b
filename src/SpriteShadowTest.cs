/*
 * Turns on shadow receiving for this object's renderer at start.
 */
using UnityEngine;

public class SpriteShadowTest : MonoBehaviour {
	void Start () {
		GetComponent<Renderer>().receiveShadows = true;
	}

	void Update(){

	}
}
