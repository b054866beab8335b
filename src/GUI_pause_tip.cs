/*
 * Each time it is enabled, shows a randomly chosen translated pause tip, so each pause can show a
 * different tip.
 */
using TMPro;
using UnityEngine;

public class GUI_pause_tip : MonoBehaviour
{
	private TextMeshProUGUI tm;

	private void OnEnable()
	{
		if (tm == null)
		{
			tm = GetComponent<TextMeshProUGUI>();
		}
		tm.text = TranslationManager.GetRandomUITranslation("pause_comment");
	}
}
