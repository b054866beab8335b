/*
 * Switches between a mission panel and an XP panel as two tabs. The button of the visible tab is
 * made non-interactable and the other button is enabled. Start hides both panels, so neither tab
 * shows until one of the Show methods is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUIMission_XP_Menu : MonoBehaviour
{
	public Button xpButton;

	public Button missionButton;

	public GameObject missionPanel;

	public GameObject xpPanel;

	private static GUIMission_XP_Menu _instance;

	/// <summary>
	/// Looked up once with FindObjectOfType and cached. It is null if no instance exists in the
	/// scene.
	/// </summary>
	public static GUIMission_XP_Menu Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = (Object.FindObjectOfType(typeof(GUIMission_XP_Menu)) as GUIMission_XP_Menu);
			}
			return _instance;
		}
	}

	private void Start()
	{
		HideAll();
	}

	public void HideAll()
	{
		xpPanel.SetActive(false);
		missionPanel.SetActive(false);
	}

	/// <summary>
	/// Hides only the two tab buttons; the panels keep their current state.
	/// </summary>
	public void HideButtons()
	{
		missionButton.gameObject.SetActive(false);
		xpButton.gameObject.SetActive(false);
	}

	public void ShowXPMenu()
	{
		missionPanel.SetActive(false);
		xpPanel.SetActive(true);
		xpButton.interactable = false;
		missionButton.interactable = true;
	}

	public void ShowMissionMenu()
	{
		missionPanel.SetActive(true);
		xpPanel.SetActive(false);
		missionButton.interactable = false;
		xpButton.interactable = true;
	}

	private void Update()
	{
	}
}
