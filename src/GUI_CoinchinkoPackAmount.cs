/*
 * Shows the coin pack amount from GameSettings followed by an asterisk, set once in Start.
 */
using TMPro;
using UnityEngine;

public class GUI_CoinchinkoPackAmount : MonoBehaviour
{
	private TextMeshProUGUI tm;

	private void Start()
	{
		tm = GetComponent<TextMeshProUGUI>();
		tm.text = GameSettings.COINSBANK_COINCHINKOPACK + "*";
	}
}
