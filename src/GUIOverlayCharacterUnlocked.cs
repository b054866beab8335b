/*
 * Sets the character-unlocked dialog's title and message to random translations of their keys.
 */
using UnityEngine;
using TMPro;


public class GUIOverlayCharacterUnlocked : MonoBehaviour 
{
	public TextMeshProUGUI title;
	public TextMeshProUGUI msg;
	
	public void TranslatePanel()
	{
		title.text = TranslationManager.GetRandomUITranslation("modalWindow_char_unlocked_title");
		msg.text = TranslationManager.GetRandomUITranslation("modalWindow_char_unlocked_msg");
	}
}
