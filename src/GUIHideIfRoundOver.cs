/*
 * On enable, shows or hides every listed button and the share object according to Persistence's
 * round-end status and the score modes of Persistence and Control; the buttons hide only after a
 * finished round.
 */
using UnityEngine;

public class GUIHideIfRoundOver : MonoBehaviour
{
	public GameObject[] 			buttons;
	public GameObject				share;
	public GameObject				play;

	void SetMode(bool whichMode)
	{
		for (int i = 0; i < buttons.Length; i++)
		{
			buttons[i].SetActive(whichMode);
		}
	}

	void OnEnable()
	{
		if (Control.Instance == null)
			return;

		if (Persistence.roundEndStatus == Persistence.StatusType.roundOver)
			SetMode(false);
		else
			SetMode(true);

		// Share hides for a finished cupSingle round, or whenever Control's own score mode is
		// basketball.
		if ((Persistence.Instance.scoreMode == Persistence.ScoreType.cupSingle && Persistence.roundEndStatus == Persistence.StatusType.roundOver) || Control.Instance.scoreMode == Persistence.ScoreType.basketball)
			share.SetActive(false);
		else
			share.SetActive(true);
	}
}
