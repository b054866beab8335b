/*
 * Shows the remaining coinchinko drops followed by an asterisk. The text is set in Awake and
 * rewritten only when CoinBank's count changes.
 */
using UnityEngine;
using TMPro;

public class GUI_CoinchinkoDropsLeft : MonoBehaviour
{
	private TextMeshProUGUI tm;
	private int dropsLeft;

	void Awake ()
	{
		tm = GetComponent<TextMeshProUGUI>();

		dropsLeft = (int)CoinBank.COINCHINKODROPS;
		tm.text = dropsLeft + "*";	
	}
	
	void Update ()
	{
		if ( dropsLeft != (int)CoinBank.COINCHINKODROPS ) 
		{
			dropsLeft = (int)CoinBank.COINCHINKODROPS;
			tm.text=dropsLeft + "*";	
		}
	}
}
