using UnityEngine;

/// <summary>
/// The in-game HUD on the game GUI root. Entering the game screen sets up the start screen
/// (Control.BackToGame); the start, play and game-over groups follow Control.mode, and the HUD
/// children get a "GameStart" message when a run begins.
/// </summary>
public class GUIGame : MonoBehaviour
{
	public GameObject policeIcon;
	public GameObject jumpSprite;
	public GameObject logoRoot;

	/// <summary>
	/// The continue panel; it hides itself in EndContinue.
	/// </summary>
	public GUIContinueDone continuePanel;
	/// <summary>
	/// The photo of the run shown next to the score share explainer.
	/// </summary>
	public GUIOverlayExplainScoreShare photoShareExplain;

	public GameObject[] startGroup;
	public GameObject[] playGroup;
	public GameObject[] gameOverGroup;

	private Control.State lastMode = Control.State.nothing;

	static private GUIGame _instance;
	static public GUIGame Instance
	{
		get{
			if( _instance == null ){
				_instance = FindObjectOfType(typeof(GUIGame)) as GUIGame;
			}
			return _instance;
		}
	}

	/// <summary>
	/// The game GUI root gets "transitionMidIn" each time the game screen is entered, while the
	/// screen is covered.
	/// </summary>
	public void TransitionCallback(string action)
	{
		if (action != TransitionManager.MIDIN)
		{
			return;
		}
		if (Control.Instance == null)
		{
			return;
		}
		lastMode = Control.State.nothing;
		Control.Instance.BackToGame();
		CheckMode();
	}

	void Update()
	{
		if (Control.Instance == null)
		{
			return;
		}
		CheckMode();
	}

	/// <summary>
	/// Regroups on every change of Control.mode; the step into gameplay is the run's start. The
	/// mode menu hides and shows its own groups (GUIModeMenuManager), so it is left alone.
	/// </summary>
	void CheckMode()
	{
		Control.State mode = Control.Instance.mode;
		if (mode == lastMode || mode == Control.State.modeSelection)
		{
			return;
		}
		Control.State before = lastMode;
		SetGameGuiGroups();
		if (mode == Control.State.gameplay && before != Control.State.gameplay)
		{
			BroadcastMessage("GameStart", SendMessageOptions.DontRequireReceiver);
		}
	}

	public void SetGameGuiGroups()
	{
		Control.State mode = Control.Instance.mode;
		SetGroup(startGroup, mode == Control.State.startscreen);
		SetGroup(playGroup, mode == Control.State.gameplay);
		SetGroup(gameOverGroup, mode == Control.State.gameover);
		lastMode = mode;
	}

	void SetGroup(GameObject[] group, bool active)
	{
		foreach (GameObject go in group)
		{
			if (go.activeSelf != active)
			{
				go.SetActive(active);
			}
		}
	}

	public void StartContinue()
	{
		continuePanel.gameObject.SetActive(true);
		continuePanel.StartContinue();
	}

	public void EndContinue()
	{
		continuePanel.EndContinue();
	}

	public void PhotoShareExplain()
	{
		photoShareExplain.gameObject.SetActive(true);
		photoShareExplain.PhotoShoot();
	}

	public void HidePhotoShareExplain()
	{
		photoShareExplain.gameObject.SetActive(false);
	}
}
