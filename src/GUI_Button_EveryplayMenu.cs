/*
 * Each frame, shows the record button only while Everyplay is recording, and calls SetActive only
 * when the state must change.
 */
using UnityEngine;

public class GUI_Button_EveryplayMenu : MonoBehaviour
{
	public GameObject recordButton;
	public bool isResultScreen;
	private bool debugOn;
	
	void Update ()
	{
		ButtonState();
	}

	private void ButtonState()
	{
		if (Everyplay.IsRecording())
		{
			if (recordButton.activeSelf == false)
			{
				recordButton.SetActive(true);
			}
		}
		else
		{
			if (recordButton.activeSelf == true)
			{
				recordButton.SetActive(false);
			}
		}
	}
}
