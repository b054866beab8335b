/*
 * Each time it is enabled, shows the translated XP headline followed by a space and the current XP
 * level.
 */
using TMPro;
using UnityEngine;

public class GUI_XP_Level : MonoBehaviour
{
	private TextMeshProUGUI tm;

	private void OnEnable()
	{
		if (tm == null)
		{
			tm = GetComponent<TextMeshProUGUI>();
		}
		tm.text = TranslationManager.GetUITranslation("xp_GUI_panel_headline") + " " + XPLevelManager.XPLevel;
	}
}
