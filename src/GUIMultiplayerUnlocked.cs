/*
 * Fills the multiplayer-unlocked dialog with the largest player count that the total number of
 * characters allows, or closes the overlay panels when fewer than four exist.
 */
using UnityEngine;
using System.Collections.Generic;
using TMPro;

public class GUIMultiplayerUnlocked : MonoBehaviour 
{
	public TextMeshProUGUI title;
	public TextMeshProUGUI msg;

	public void TranslatePanel()
	{
		int playerNum = 0;
		// Example: 6 characters give 4, 9 give 8, and 3 give 0, which hides the panels before any
		// text is set.
		if(CharacterClassData.Instance.totalCharacters >= 8)
		{
			playerNum = 8;
		}
		else if(CharacterClassData.Instance.totalCharacters >= 4)
		{
			playerNum = 4;
		}

		if(playerNum == 0)
		{
			GuiOverlayWindowManager.Instance.HidePanels();
			return;
		}

		title.text = TranslationManager.GetRandomUITranslation("modalWindow_multiplayerUnlocked_title");
		msg.text = TranslationManager.GetRandomUITranslation("modalWindow_multiplayerUnlocked_msg", 
			new Dictionary<string,string>{ { "playerNum", playerNum.ToString() } });
	}
}
