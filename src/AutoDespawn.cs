/*
 * Logs "AutoDespawn" whenever OnDespawned is invoked on this object.
 */
using UnityEngine;


public class AutoDespawn : MonoBehaviour {

	public void OnDespawned() {
		Debug.Log("AutoDespawn");
	}


}
