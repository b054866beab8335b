/*
 * Component whose Start method is empty, so it does nothing at run time.
 */
using UnityEngine;

public class TestInitCall : MonoBehaviour {

	void Start () 
	{
	
	}
}
