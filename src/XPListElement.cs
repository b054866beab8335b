using TMPro;
using UnityEngine;

/// <summary>
/// One row of the XP level list (XPElementSpawner): the level, the XP it takes to reach it from
/// the level below, its reward text (xp_levelN_bonus, or xp_level_unknown past the known ones) and
/// whether the player has reached it.
/// </summary>
public class XPListElement : MonoBehaviour
{
	public TextMeshProUGUI levelText;
	public TextMeshProUGUI xpText;
	public TextMeshProUGUI bonusText;
	/// <summary>
	/// Shown once the level is reached.
	/// </summary>
	public GameObject reachedMark;

	public void RefreshElement(int level)
	{
		levelText.text = level.ToString();
		xpText.text = XPLevelManager.Instance.GetLevelReq(level - 1) + " " + TranslationManager.GetUITranslation("generic_xp");

		string key = "xp_level" + level + "_bonus";
		if (GoogleFuSingleton.localizationDB == null || System.Array.IndexOf(GoogleFuSingleton.localizationDB.rowNames, key) < 0)
		{
			key = "xp_level_unknown";
		}
		bonusText.text = TranslationManager.GetUITranslation(key);

		if (reachedMark != null)
		{
			reachedMark.SetActive(XPLevelManager.XPLevel >= level);
		}
	}
}
