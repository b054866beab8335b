/*
 * Sets the power-up tip dialog's title and message from random translations of the cherry tip
 * keys.
 */
using UnityEngine;
using TMPro;

public class GUIOverlayWindowPowerupTip : MonoBehaviour 
{
	public TextMeshProUGUI title;
	public TextMeshProUGUI msg;
	
	void TranslatePanel()
	{
		title.text = TranslationManager.GetRandomUITranslation("modalWindow_cherry_tip_title");
		msg.text = TranslationManager.GetRandomUITranslation("modalWindow_cherry_tip_msg");
	}
}
