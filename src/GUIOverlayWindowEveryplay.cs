/*
 * Fills the dialog's title, message and warning fields with random translations of their keys.
 */
using UnityEngine;
using TMPro;


public class GUIOverlayWindowEveryplay : MonoBehaviour 
{
	public TextMeshProUGUI title;
	public TextMeshProUGUI msg;
	public TextMeshProUGUI warning;
	
	void TranslatePanel()
	{
		title.text = TranslationManager.GetRandomUITranslation("modalWindow_everyplay_title");
		msg.text = TranslationManager.GetRandomUITranslation("modalWindow_everyplay_msg");
		warning.text = TranslationManager.GetRandomUITranslation("modalWindow_everyplay_warning");
	}
}
