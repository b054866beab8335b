/*
 * On start, writes the card cost from GameSettings into this object's TextMeshPro label, with two
 * leading spaces and followed by sprite 0.
 */
using UnityEngine;

public class GUI_CardCoinCost : MonoBehaviour {
	public bool coinSignOnly;
	// Use this for initialization
	void Start () {
		if (coinSignOnly) {
			gameObject.GetComponent<TMPro.TextMeshProUGUI> ().text = "  "+GameSettings.COINSBANK_CARDCOST +  "<sprite=0>";
		}else{
				gameObject.GetComponent<TMPro.TextMeshProUGUI> ().text = "  "+GameSettings.COINSBANK_CARDCOST +  "<sprite=0>";			
			
		}
	}
	

}
