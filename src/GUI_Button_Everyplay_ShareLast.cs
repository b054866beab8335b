/*
 * Makes the share button interactable only after MyEveryplayManager reports a recording. It polls
 * each frame and changes interactable only when the state flips.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUI_Button_Everyplay_ShareLast : MonoBehaviour
{
	private Button button;
	
	void Start ()
	{
		button = GetComponent< Button >();
	}

	void Update ()
	{
		if (MyEveryplayManager.Instance.hasRecorded)
		{
			if (button.interactable == false)
			{
				button.interactable = true;
			}
		}
		else
		{
			if (button.interactable == true)
			{
				button.interactable = false;
			}
		}
	}
}
