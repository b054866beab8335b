/*
 * Hides the TextMeshProUGUI on Awake; LookThroughGlitchFixer shows it again.
 */
using UnityEngine;
using TMPro;

public class LookThroughGlitchFix : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		GetComponent<TextMeshProUGUI>().enabled = false;
	}

	public void LookThroughGlitchFixer(){
		GetComponent<TextMeshProUGUI>().enabled = true;
	}
	
}
