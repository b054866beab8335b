/*
 * Gives touch-spot feedback: Press enlarges the element to 1.3 times its Awake scale and tints its
 * image, Release restores both, and SetTouchSpotText writes to the text on the first child.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using TMPro;

public class GuiTouchspotFeedback : MonoBehaviour {

	private Vector3 startScale;
	private Transform trans;
	private Image img;
	private TextMeshProUGUI tm;

	Color32 pressColor = new Color32(255, 174, 0, 255);
	Color releaseColor = new Color32(255, 255, 255, 255);


	void Awake(){
		trans = transform;
		startScale = transform.localScale;
		img = GetComponent<Image>();
		tm = transform.GetChild(0).GetComponent<TextMeshProUGUI>();
	}

	public void SetTouchSpotText(string txt){
		tm.text = txt;
	}

	public void Press(){
		trans.localScale = startScale*1.3f;
		img.color = pressColor;
	}

	public void Release(){
		trans.localScale = startScale;
		img.color = releaseColor;
	}
}
