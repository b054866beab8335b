/*
 * Fills a new-character-available overlay's title and message with a randomly chosen translation
 * for each key.
 */
using TMPro;
using UnityEngine;

public class GUIOverlayCharacterAvailable : MonoBehaviour
{
	public TextMeshProUGUI title;

	public TextMeshProUGUI msg;

	private void TranslatePanel()
	{
		title.text = TranslationManager.GetRandomUITranslation("modalWindow_newCharacterAvailable_title");
		msg.text = TranslationManager.GetRandomUITranslation("modalWindow_newCharacterAvailable_msg");
	}
}
