/*
 * Shows a "DAILY:" banner with the quest text and hides it 3.5 seconds later. Calling
 * ShowQuestPanel again while it is visible restarts both the banner animation and the timer.
 */
using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;

public class GUIQuestPanel : MonoBehaviour
{
	public TextMeshProUGUI title;

	public GameObject questPanel;

	private static GUIQuestPanel _instance;

	public static GUIQuestPanel Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = (Object.FindObjectOfType(typeof(GUIQuestPanel)) as GUIQuestPanel);
			}
			return _instance;
		}
	}

	private void Awake()
	{
		questPanel.SetActive(false);
	}

	public void ShowQuestPanel(string quest)
	{
		// Turning the panel off and on again resets components that react to being enabled before
		// the tween is played.
		questPanel.SetActive(false);
		questPanel.SetActive(true);
		questPanel.GetComponent<DOTweenAnimation>().DOPlay();
		title.text = "<color=white>DAILY:</color> " + quest;
		// Both coroutines were started by name, so stopping them by name cancels a pending hide
		// and the 3.5-second wait starts over.
		StopCoroutine("WaitToHide");
		StopCoroutine("MyDelayMethod");
		StartCoroutine("WaitToHide");
	}

	private IEnumerator WaitToHide()
	{
		yield return StartCoroutine("MyDelayMethod", 3.5f);
		HideQuestPanel();
	}

	public void HideQuestPanel()
	{
		questPanel.SetActive(false);
	}

	private IEnumerator MyDelayMethod(float delay)
	{
		yield return new WaitForSeconds(delay);
	}
}
