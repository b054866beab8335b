/*
 * Hides its object 2.5 seconds after every enable by having the sibling NewUpdateTimer call
 * HideBubble.
 */
using UnityEngine;

public class CardDetailBubble : MonoBehaviour 
{
	NewUpdateTimer updater;

	void OnEnable()
	{
		if (updater == null) updater = GetComponent<NewUpdateTimer>();
		updater.SetNextFunction("HideBubble",2.5f);
	}


	void HideBubble()
	{
		gameObject.SetActive(false);
	}
}
