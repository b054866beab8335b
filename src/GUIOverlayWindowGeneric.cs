/*
 * A reusable dialog: TranslatePanel reads its title and body keys from GuiOverlayWindowManager,
 * and ButtonClick calls a configured method or otherwise closes the overlays.
 */
using UnityEngine;
using TMPro;

public class GUIOverlayWindowGeneric : MonoBehaviour 
{
	public TextMeshProUGUI title;
	public TextMeshProUGUI msg;

	public static GameObject buttonFunctionGo = null;
	public static string buttonCallFunction = string.Empty;

	public void TranslatePanel()
	{
		title.text = TranslationManager.GetRandomUITranslation( GuiOverlayWindowManager.genericTitleID );
		msg.text = TranslationManager.GetRandomUITranslation( GuiOverlayWindowManager.genericBodyID);
	}

	public void ButtonClick()
	{
		Debug.Log("ButtonClick");
		// Both fields are static, so a target set for one window stays in place until Clear resets
		// them.
		if (buttonFunctionGo != null && buttonCallFunction != string.Empty)
		{
			// SendMessage calls the named method on every component of that object.
			buttonFunctionGo.SendMessage(buttonCallFunction);
		}
		else
		{
			GuiOverlayWindowManager.Instance.HidePanels ();
		}
	}

	void Clear()
	{	
		buttonFunctionGo = null;
		buttonCallFunction = string.Empty;
	}
}
