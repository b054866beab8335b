/*
 * Swaps between a record button and a stop button as Everyplay recording starts and stops, and
 * sends SetPressedMode to this object's components to match. In debug mode, forcePressed stands in
 * for an active recording.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUI_Button_Everyplay_Record : MonoBehaviour
{
	public GameObject recordButton;
	public GameObject stopButton;
	private bool isRecording;
	public bool debugOn;
	public bool forcePressed;

	void OnEnable()
	{
		// Starts from the not-recording look; the next Update corrects it if a recording is
		// already running.
		isRecording = false;
		recordButton.SetActive(true);
		stopButton.SetActive(false);
	}

	private void ButtonState()
	{
		if (Everyplay.IsRecording() || (debugOn == true && forcePressed == true) )
		{
			if (isRecording == false || forcePressed == true)
			{
				isRecording = true;
				SendMessage("SetPressedMode", true, SendMessageOptions.DontRequireReceiver);
				recordButton.SetActive(false);
				stopButton.SetActive(true);
			}
		}
		else
		{
			if (isRecording == true || forcePressed == false)
			{
				SendMessage("SetPressedMode", false, SendMessageOptions.DontRequireReceiver);
				isRecording = false;
				recordButton.SetActive(true);
				stopButton.SetActive(false);
			}
		}
	}

	void Update ()
	{
		ButtonState();
	}

	public void ClickButton()
	{
		MyEveryplayManager.Instance.ToggleRecording();

		// In debug mode the buttons refresh at once instead of on the next Update.
		if (debugOn == true)
			ButtonState();
	}
}
