/*
 * Moves one mission panel between three anchor RectTransforms and shows or hides it each frame,
 * based on the control mode, the pause state, the screen orientation and the continue-wait flag.
 * Update drives it all: a paused screen parks the panel on the list anchor through DoList,
 * unpaused gameplay or game-over parks it on the portrait or landscape anchor through
 * SetGamePanels, and the unpaused start screen hides it. missionPanelState records the last layout
 * applied, so each layout is set once per transition.
 */
using UnityEngine;

public class GUIMissionPanelPositionHelper : MonoBehaviour
{
	public enum PanelState
	{
		none,
		gameplay,
		list,
		pauselist
	}

	public RectTransform portraitHelper;

	public RectTransform landscapeHelper;

	public RectTransform listHelper;

	public RectTransform rectTrans;

	public PanelState missionPanelState;

	public bool isPortrait;

	private bool gamesStarts;

	private RectTransform currentTrans;

	/// <summary>
	/// Runs on both Awake and OnEnable, so the first activation resets the state twice.
	/// </summary>
	private void Init()
	{
		missionPanelState = PanelState.none;
		isPortrait = !ScreenOrientationManager.Instance.isPortrait;
		rectTrans.gameObject.SetActive(false);
		gamesStarts = false;
		MissionManager.Instance.SetMissionElements(MissionManager.PanelMode.none);
	}

	private void Awake()
	{
		Init();
	}

	private void OnEnable()
	{
		Init();
	}

	private void DoList()
	{
		rectTrans.gameObject.SetActive(true);
		currentTrans = listHelper;
		rectTrans.SetParent(currentTrans, worldPositionStays: false);
		rectTrans.localPosition = new Vector3(0f, 0f, 0f);
		missionPanelState = PanelState.list;
		isPortrait = !ScreenOrientationManager.Instance.isPortrait;
		GUIMissionPanel.Instance.SetPausePanel(currentTrans);
	}

	private void Update()
	{
		// In either of these cases the panel is left exactly as it was.
		if (Persistence.JUMPPADS)
		{
			return;
		}
		if (!OptionsManager.showXPSequence)
		{
			return;
		}
		if (Control.Instance.mode == Control.State.startscreen)
		{
			if (GUIGamePause.Instance.isPaused)
			{
				if (missionPanelState != PanelState.list)
				{
					DoList();
				}
			}
			else if (missionPanelState != PanelState.none)
			{
				isPortrait = !ScreenOrientationManager.Instance.isPortrait;
				missionPanelState = PanelState.none;
				rectTrans.gameObject.SetActive(false);
			}
		}
		else if (Control.Instance.mode == Control.State.gameplay || Control.Instance.mode == Control.State.gameover)
		{
			if (GUIGamePause.Instance.isPaused)
			{
				if (missionPanelState != PanelState.list)
				{
					DoList();
				}
			}
			else
			{
				if (missionPanelState == PanelState.none)
				{
					// This is raised only when leaving the none state, not when returning from the
					// list. SetGamePanels passes it to the panel once and then clears it.
					gamesStarts = true;
				}
				if (missionPanelState != PanelState.gameplay)
				{
					missionPanelState = PanelState.gameplay;
					// Storing the opposite orientation makes the check just below fire on this
					// same frame, so every entry into gameplay runs SetGamePanels.
					isPortrait = !ScreenOrientationManager.Instance.isPortrait;
				}
				if (ScreenOrientationManager.Instance.isPortrait != isPortrait)
				{
					isPortrait = ScreenOrientationManager.Instance.isPortrait;
					SetGamePanels();
				}
				// This runs after any relayout, so the panel stays hidden while the game waits for
				// a continue, even on the frame it was moved.
				if (!Control.Instance.isWaitingContinue)
				{
					if (!rectTrans.gameObject.activeSelf)
					{
						rectTrans.gameObject.SetActive(true);
					}
				}
				else if (rectTrans.gameObject.activeSelf)
				{
					rectTrans.gameObject.SetActive(false);
				}
			}
		}
	}

	private void SetGamePanels()
	{
		rectTrans.gameObject.SetActive(true);
		if (isPortrait)
		{
			currentTrans = portraitHelper;
		}
		else
		{
			// With noMissionPanelLandscape the panels are hidden and the method returns early. The
			// panel is not reparented, and gamesStarts stays set for a later call.
			if (Control.Instance.gameMode.noMissionPanelLandscape)
			{
				GUIMissionPanel.Instance.HideAll();
				return;
			}
			currentTrans = landscapeHelper;
		}
		GUIMissionPanel.Instance.SetGamePanel(currentTrans, gamesStarts);
		gamesStarts = false;
		rectTrans.SetParent(currentTrans, worldPositionStays: false);
		rectTrans.localPosition = new Vector3(0f, 0f, 0f);
		missionPanelState = PanelState.gameplay;
	}
}
