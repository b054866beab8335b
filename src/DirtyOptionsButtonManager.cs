using UnityEngine;

/// <summary>
/// The options screen's toggles (GuiButtonOptions): one Options value per saved OptionsManager
/// setting. GetBool reads it and ToggleOptions flips it, through the managers that own its side
/// effects (sound, music, shadows). The buttons sit under this object, which relays UpdateButtons
/// to them.
/// </summary>
public class DirtyOptionsButtonManager : MonoBehaviour
{
	public enum Options
	{
		none,
		sound,
		music,
		shadows,
		blood,
		tips,
		presentNotifications,
		everyplay,
		faceCam,
		fullRunCapture
	}

	static private DirtyOptionsButtonManager _instance;
	static public DirtyOptionsButtonManager Instance
	{
		get{
			if( _instance == null ){
				_instance = FindObjectOfType(typeof(DirtyOptionsButtonManager)) as DirtyOptionsButtonManager;
			}
			return _instance;
		}
	}

	/// <summary>
	/// On entering the options screen, once its buttons are all shown, every button checks the
	/// option it depends on, so dependent buttons are greyed out from the start.
	/// </summary>
	public void TransitionCallback(string action)
	{
		if (action == TransitionManager.MIDIN)
		{
			RefreshButtons();
		}
	}

	/// <summary>
	/// Sends UpdateButtons to the shown buttons, e.g. after sub-options were folded out.
	/// </summary>
	public void RefreshButtons()
	{
		gameObject.BroadcastMessage("UpdateButtons", SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// The current value; none is never on.
	/// </summary>
	public static bool GetBool(Options option)
	{
		switch (option)
		{
		case Options.sound: return OptionsManager.soundEnabled;
		case Options.music: return OptionsManager.musicEnabled;
		case Options.shadows: return OptionsManager.shadowsEnabled;
		case Options.blood: return OptionsManager.bloodEnabled;
		case Options.tips: return OptionsManager.tipsEnabled;
		case Options.presentNotifications: return OptionsManager.presentNotificationsEnabled;
		case Options.everyplay: return OptionsManager.everyplayEnabled;
		case Options.faceCam: return OptionsManager.faceCamEnabled;
		case Options.fullRunCapture: return OptionsManager.fullRunCaptureEnabled;
		default: return false;
		}
	}

	public static void ToggleOptions(Options option)
	{
		switch (option)
		{
		case Options.sound:
			// Also saves the option and switches the music along.
			SoundManager.Instance.ToggleGlobalSound();
			break;
		case Options.music:
			MusicManager.Instance.ToggleMusic();
			break;
		case Options.shadows:
			ShadowManager.Instance.DoToggleShadows();
			break;
		case Options.blood:
			OptionsManager.bloodEnabled = !OptionsManager.bloodEnabled;
			break;
		case Options.tips:
			OptionsManager.tipsEnabled = !OptionsManager.tipsEnabled;
			break;
		case Options.presentNotifications:
			// The setter schedules or cancels the notifications.
			OptionsManager.presentNotificationsEnabled = !OptionsManager.presentNotificationsEnabled;
			AnalyticsManager.Instance.NotificationOptionsToggle();
			break;
		case Options.everyplay:
			OptionsManager.everyplayEnabled = !OptionsManager.everyplayEnabled;
			break;
		case Options.faceCam:
			OptionsManager.faceCamEnabled = !OptionsManager.faceCamEnabled;
			break;
		case Options.fullRunCapture:
			OptionsManager.fullRunCaptureEnabled = !OptionsManager.fullRunCaptureEnabled;
			break;
		}
	}
}
