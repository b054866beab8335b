/*
 * Keeps the face-cam button interactable while face-cam recording is supported or debug is on. It
 * also tells its own object's components to enter or leave pressed mode as the face-cam session
 * starts or stops. forcePressed holds the pressed look whatever the session state.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUI_Button_Everyplay_Facecam : MonoBehaviour
{
	private Button button;
	private bool isPressed;
	public bool debug;
	public bool forcePressed;

	void Awake()
	{
		button = GetComponent<Button>();
	}

	void OnEnable()
	{
		// Clearing this on enable resends the pressed message if the session is still running.
		isPressed = false;
	}

	void Update()
	{
		if (Everyplay.FaceCamIsVideoRecordingSupported() || debug == true)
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

		if (Everyplay.FaceCamIsSessionRunning() == true ||  forcePressed == true)
		{
			if (forcePressed == true && isPressed == false)
			{
				isPressed = true;
				// DontRequireReceiver lets the call go through even if no component handles
				// SetPressedMode.
				SendMessage("SetPressedMode", true, SendMessageOptions.DontRequireReceiver);
			}
			else if (isPressed == false)
			{
				isPressed = true;
				SendMessage("SetPressedMode", true, SendMessageOptions.DontRequireReceiver);
			}
		}
		else
		{
			if (isPressed == true && forcePressed == false)
			{
				isPressed = false;
				SendMessage("SetPressedMode", false, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
