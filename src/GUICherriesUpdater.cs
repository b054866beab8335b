/*
 * Mirrors CoinBank.POWERUPS into this object's TextMeshPro label, polling each frame and rewriting
 * the text only when the value changes.
 */
using UnityEngine;
using TMPro;

public class GUICherriesUpdater : MonoBehaviour
{
	private TextMeshProUGUI textType;
	/// <summary>
	/// -1 forces the first Update to render, as long as POWERUPS is never -1.
	/// </summary>
	private int lastCherries = -1;

	void Start ()
	{
		textType = GetComponent<TextMeshProUGUI>();
	}

	private void RenderCherries() 
	{
		lastCherries = (int)CoinBank.POWERUPS;
		textType.text =  lastCherries.ToString("");			
	}

	void Update ()
	{
		if ( lastCherries !=  (int)CoinBank.POWERUPS )
			RenderCherries();
	}
}
