using UnityEngine;

/// <summary>
/// Video recording over Everyplay, following the recording options: with everyplayEnabled every
/// run is recorded from its start to game over, with fullRunCaptureEnabled as well from the start
/// screen on; faceCamEnabled adds the face cam while recording. The record button toggles a
/// recording by hand. Overlay panels pause the recording while they show. Lives with the
/// persistent objects, so hasRecorded outlasts a game reload.
/// </summary>
public class MyEveryplayManager : MonoBehaviour
{
	/// <summary>
	/// Something has been recorded and can be shared (GUI_Button_Everyplay_ShareLast).
	/// </summary>
	public bool hasRecorded;

	/// <summary>
	/// The current recording was started by the options, not by hand, so game over ends it.
	/// </summary>
	private bool autoRecording;

	static private MyEveryplayManager _instance;
	static public MyEveryplayManager Instance
	{
		get{
			if( _instance == null ){
				_instance = FindObjectOfType(typeof(MyEveryplayManager)) as MyEveryplayManager;
			}
			return _instance;
		}
	}

	/// <summary>
	/// A new game scene is set up at the start screen.
	/// </summary>
	public void StartControl()
	{
		if (OptionsManager.everyplayEnabled && OptionsManager.fullRunCaptureEnabled)
		{
			StartAutoRecording();
		}
	}

	public void StartGame()
	{
		if (OptionsManager.everyplayEnabled)
		{
			StartAutoRecording();
		}
		if (Everyplay.IsRecording())
		{
			Everyplay.SetMetadata("game_mode", Persistence.Instance.scoreMode.ToString());
		}
	}

	/// <summary>
	/// The run's recording ends with it; one started by hand goes on until stopped.
	/// </summary>
	public void GameOver()
	{
		if (!Everyplay.IsRecording())
		{
			return;
		}
		Everyplay.SetMetadata("waves", Control.Instance.wavesBeaten);
		if (autoRecording)
		{
			StopRecording();
		}
	}

	/// <summary>
	/// True while an overlay panel shows, false when the panels hide.
	/// </summary>
	public void PauseRecording(bool pause)
	{
		if (!Everyplay.IsRecording())
		{
			return;
		}
		if (pause && !Everyplay.IsPaused())
		{
			Everyplay.PauseRecording();
		}
		else if (!pause && Everyplay.IsPaused())
		{
			Everyplay.ResumeRecording();
		}
	}

	/// <summary>
	/// The record button.
	/// </summary>
	public void ToggleRecording()
	{
		if (Everyplay.IsRecording())
		{
			StopRecording();
		}
		else
		{
			StartRecording();
			autoRecording = false;
		}
	}

	public void StopRecording()
	{
		if (!Everyplay.IsRecording())
		{
			return;
		}
		Everyplay.StopRecording();
		if (Everyplay.FaceCamIsSessionRunning())
		{
			Everyplay.FaceCamStopSession();
		}
		autoRecording = false;
		hasRecorded = true;
	}

	void StartAutoRecording()
	{
		if (Everyplay.IsRecording())
		{
			return;
		}
		StartRecording();
		autoRecording = true;
	}

	void StartRecording()
	{
		if (!Everyplay.IsRecordingSupported())
		{
			return;
		}
		if (OptionsManager.faceCamEnabled && Everyplay.FaceCamIsVideoRecordingSupported() && !Everyplay.FaceCamIsSessionRunning())
		{
			Everyplay.FaceCamStartSession();
		}
		Everyplay.StartRecording();
	}
}
