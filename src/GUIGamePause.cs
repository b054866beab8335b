using UnityEngine;

/// <summary>
/// The pause menu. While paused the mission panel shows its full list
/// (GUIMissionPanelPositionHelper reads isPaused), time stands still and the sound effects are
/// held.
/// </summary>
public class GUIGamePause : MonoBehaviour
{
	public bool isPaused;
	/// <summary>
	/// The pause screen; its resume button calls PauseGame(false).
	/// </summary>
	public GameObject pauseMenu;

	static private GUIGamePause _instance;
	static public GUIGamePause Instance
	{
		get{
			if( _instance == null ){
				_instance = FindObjectOfType(typeof(GUIGamePause)) as GUIGamePause;
			}
			return _instance;
		}
	}

	void OnEnable()
	{
		pauseMenu.SetActive(isPaused);
	}

	/// <summary>
	/// Pausing stops time without touching Control.GameTime, so unpausing returns to the speed the
	/// game had (Control.UnpauseGame).
	/// </summary>
	public void PauseGame(bool pause)
	{
		if (pause == isPaused)
		{
			return;
		}
		isPaused = pause;
		pauseMenu.SetActive(pause);
		if (pause)
		{
			Time.timeScale = 0f;
			SoundManager.Instance.Pause(true);
		}
		else
		{
			Control.Instance.UnpauseGame();
			SoundManager.Instance.Pause(false);
		}
	}

	/// <summary>
	/// Drops the pause without restoring time or the held sounds; the caller sets the time scale
	/// itself (Control.DoContinue).
	/// </summary>
	public void ClearPause()
	{
		isPaused = false;
		pauseMenu.SetActive(false);
		SoundManager.Instance.ClearPaused();
	}

	/// <summary>
	/// Leaving the game screen (or reloading it) never keeps a pause; OnEnable hides the menu
	/// again.
	/// </summary>
	void OnDisable()
	{
		if (isPaused)
		{
			isPaused = false;
			SoundManager.Instance.ClearPaused();
		}
	}
}
