/*
 * Empty MonoBehaviour; Start and Update do nothing.
 */
using UnityEngine;

public class TEST_Prefab : MonoBehaviour {

	void Start () {
		
	}

	void Update () {
		
	}
}
