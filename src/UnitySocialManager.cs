/*
 * Empty component; its Awake method does nothing.
 */
using UnityEngine;


public class UnitySocialManager : MonoBehaviour
{

	void Awake(){
		
	}
	
}
