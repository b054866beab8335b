/*
 * A click starts the game through Control. Awake caches the Button, its color block and its normal
 * color.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GUIButtonStartGame : MonoBehaviour, IPointerClickHandler {

	private Button myButton;
	public float fadeSpeed = 5f;
	float fadeCounter;
	private int fadeDir = 1;
	private ColorBlock fadeColor;
	private Color normColor;

	/// <summary>
	/// Needs a Button on the same object, because its colors are read here.
	/// </summary>
	void Awake(){
		myButton = this.GetComponent<Button>();
		fadeColor = myButton.colors;
		normColor = fadeColor.normalColor;
	}

	public void OnPointerClick(PointerEventData eventData){
		Control.Instance.ButtonStartGame();
	}
}
