using UnityEngine;

/// <summary>
/// Has no behaviour; only its presence on an object is available to other code.
/// </summary>
public class ReceiveClassColor : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
