/*
 * Fills a class-unlocked overlay's title and message with a randomly chosen translation for each
 * key.
 */
using TMPro;
using UnityEngine;

public class GUIOverlayClassUnlocked : MonoBehaviour
{
	public TextMeshProUGUI title;

	public TextMeshProUGUI msg;

	private void TranslatePanel()
	{
		title.text = TranslationManager.GetRandomUITranslation("modalWindow_newClassAvailable_title");
		msg.text = TranslationManager.GetRandomUITranslation("modalWindow_newClassAvailable_msg");
	}
}
