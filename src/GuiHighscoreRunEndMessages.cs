/*
 * Shows a run-end panel with an upper title and a lower description, each of which can flicker,
 * and can hide the panel after a counted delay. Callers reach it through the lazily found Instance
 * and call ShowPanel before setting the texts, because ShowPanel turns both lines back on while an
 * empty text hides its line. HideAfter is then optional.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using TMPro;

public class GuiHighscoreRunEndMessages : MonoBehaviour {
	
	public GameObject panel;
	
	//Text
	public GameObject upper;
	public GameObject lower;
	
	public TextMeshProUGUI title;
	public TextMeshProUGUI description;
	
	static GuiHighscoreRunEndMessages _instance;

	int counter;
	int waitTime = 4;
	
	public static GuiHighscoreRunEndMessages Instance {
		get {
			if(_instance == null){
				_instance = FindObjectOfType(typeof(GuiHighscoreRunEndMessages)) as GuiHighscoreRunEndMessages;
				
			}
			return _instance;
		}
	}	

	// Use this for initialization
	void OnEnable () {
		HidePanel();
	}

	public void ShowPanel(string id){			//The id of the animation to start



		lower.SetActive(true);
		upper.SetActive(true);

		StopCountdown();

		panel.SetActive(true);
		panel.GetComponent<DOTweenAnimation>().DORestartAllById(id);		//Start the animation with the correct id
	}

	/// <summary>
	/// Coroutines are started and stopped by name, so these string calls are what cancel a pending
	/// HideAfter chain and its current wait.
	/// </summary>
	void StopCountdown(){
		StopCoroutine("CountDown");
		StopCoroutine("MyDelayMethod");
	}
	
	public void HidePanel(){
		panel.SetActive(false);
		StopCountdown();
	}
	
	public void SetPanelTitle(string titleText, bool flicker){
		
		if(titleText == string.Empty){
			upper.SetActive(false);
		}
		
		if(flicker){
			title.gameObject.GetComponent<UGUI_ImageColorFlickr>().enabled = true;
		}
		else{
			title.gameObject.GetComponent<UGUI_ImageColorFlickr>().enabled = false;
		}
		title.text = titleText;
	}
	
	public void SetPanelDescription(string desc, bool flicker){
		
		if(desc == string.Empty){
			lower.SetActive(false);
		}
		
		if(flicker){
			description.gameObject.GetComponent<UGUI_ImageColorFlickr>().enabled = true;
		}
		else{
			description.gameObject.GetComponent<UGUI_ImageColorFlickr>().enabled = false;
		}
		description.text = desc;
	}
	
	public void HideAfter(int howLongWait){
		counter = 0;
		waitTime = howLongWait;
		StartCoroutine("CountDown");
	}
	
	/// <summary>
	/// Each pass waits one tick and restarts itself until counter reaches waitTime. For example,
	/// HideAfter(3) hides after three ticks, and HideAfter(0) still waits one tick because the
	/// check follows the increment.
	/// </summary>
	IEnumerator CountDown(){
		
		// The delay is multiplied by Time.timeScale while WaitForSeconds runs on scaled time, so a
		// tick lasts about one real second at any nonzero time scale.
		yield return StartCoroutine("MyDelayMethod", 1f*Time.timeScale);
		counter ++;
		
		if(counter < waitTime){
			StartCoroutine("CountDown");
		}
		else{
			HidePanel();
		}
	}
	
	IEnumerator MyDelayMethod(float delay) {
		yield return new WaitForSeconds(delay);
	}
}
