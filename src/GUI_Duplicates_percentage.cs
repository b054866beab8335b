/*
 * Each time it is enabled, shows the translated trade-in text, with CoinBank.TRADEINPERCENTAGE
 * filled into the "percent" placeholder.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class GUI_Duplicates_percentage : MonoBehaviour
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
			tm.text = TranslationManager.GetUITranslation("doubles_percentage", new Dictionary<string, string>
			{
				{
					"percent",
					CoinBank.TRADEINPERCENTAGE.ToString()
				}
			});
		}
	}
}
