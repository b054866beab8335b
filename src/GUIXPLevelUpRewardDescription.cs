/*
 * Each time it is enabled, shows the translated bonus text for the current XP level. For example,
 * level 5 looks up "xp_level5_bonus".
 */
using TMPro;
using UnityEngine;

public class GUIXPLevelUpRewardDescription : MonoBehaviour
{
	private TextMeshProUGUI tm;

	private void OnEnable()
	{
		if (tm == null)
		{
			tm = GetComponent<TextMeshProUGUI>();
		}
		if (tm != null)
		{
			tm.text = TranslationManager.GetUITranslation("xp_level" + XPLevelManager.XPLevel + "_bonus");
		}
	}
}
