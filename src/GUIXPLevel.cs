/*
 * Writes the current XP level into its own TextMeshPro text each time the object is enabled.
 */
using TMPro;
using UnityEngine;

public class GUIXPLevel : MonoBehaviour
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
			tm.text = XPLevelManager.XPLevel.ToString();
		}
	}
}
