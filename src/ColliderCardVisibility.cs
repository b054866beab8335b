/*
 * Sends SetSetVisibility true on trigger enter and false on exit to the other collider's object,
 * such as a CardOcclusion set.
 */
using UnityEngine;

public class ColliderCardVisibility : MonoBehaviour {

	public void OnTriggerEnter(Collider col)
	{
		col.gameObject.SendMessage("SetSetVisibility", true, SendMessageOptions.DontRequireReceiver);
	}

	public void OnTriggerExit(Collider col)
	{
		col.gameObject.SendMessage("SetSetVisibility", false, SendMessageOptions.DontRequireReceiver);
	}
}
