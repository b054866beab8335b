/*
 * Holds a public loadState integer, 0 by default; Start does nothing.
 */
using UnityEngine;

public class TellLoadState : MonoBehaviour {
	
	public int loadState = 0;
	
	void Start () {
	
	}
}
