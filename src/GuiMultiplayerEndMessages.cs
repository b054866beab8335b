/*
 * Shows the multiplayer end panel and runs a visible countdown that ends in a game restart.
 * StartCountDown can wait first through CountDownDelay. CountDown then redraws the remaining
 * count, waits one tick, and plays a sound and repeats. EndCountdown cancels every stage by name
 * and replaces the text.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using TMPro;

public class GuiMultiplayerEndMessages : MonoBehaviour {
	
	public GameObject panel;

	//Text
	public TextMeshProUGUI title;
	public TextMeshProUGUI description;

	static GuiMultiplayerEndMessages _instance;

	int counter;
	int waitTime = 4;
	
	public static GuiMultiplayerEndMessages Instance {
		get {
			if(_instance == null){
				_instance = FindObjectOfType(typeof(GuiMultiplayerEndMessages)) as GuiMultiplayerEndMessages;
				
			}
			return _instance;
		}
	}	

	// Use this for initialization
	void OnEnable () {
		HidePanel();
	}

	public void ShowPanel(){



		panel.SetActive(true);
		panel.GetComponent<DOTweenAnimation>().DORestart(false);
	}
	
	public void HidePanel(){
		panel.SetActive(false);
	}
	
	public void SetTitle(string titleText){
		title.text = titleText;
	}

	public void SetDescription(string desc){
		description.text = desc;
	}

	public void EndCountdown(){
		StopCoroutine("CountDown");
		StopCoroutine("MyDelayMethod");
		StopCoroutine("CountDownDelay");
		SetDescription("COUNTDOWN STOPPED");
	}
	
	public void StartCountDown(int howLongWait){
		StartCountDown(howLongWait, 0.0f);
	}

	public void StartCountDown(int howLongWait, float myDelay){
		counter = 0;
		waitTime = howLongWait;
		
		// Only an exact zero skips the delay stage; any other value goes through CountDownDelay
		// first.
		if(myDelay == 0.0f){
			StartCoroutine("CountDown");
		}
		else{
			StartCoroutine("CountDownDelay", myDelay);
		}
	}

	IEnumerator CountDownDelay(float myDelay) {
		yield return StartCoroutine("MyDelayMethod", myDelay*Time.timeScale);
		StartCoroutine("CountDown");	
	}

	void SetCoundDownText(){
		SetDescription("NEXT ROUND IN " + (waitTime - counter));
	}
	
	/// <summary>
	/// For StartCountDown(3), the text reads 3, then 2, then 1, and Control.Instance.AutoRestart
	/// runs after the third tick.
	/// </summary>
	IEnumerator CountDown(){
		
		SetCoundDownText();

		// Multiplying by Time.timeScale offsets the scaled-time WaitForSeconds, so each tick lasts
		// about one real second at a nonzero time scale.
		yield return StartCoroutine("MyDelayMethod", 1f*Time.timeScale);
			
		counter ++;
		
		if(counter < waitTime){
			SoundManager.Instance.BeatPlay("pling1", 0f);
			StartCoroutine("CountDown");
		}
		else{
			Control.Instance.AutoRestart();
		}
	}
	
	IEnumerator MyDelayMethod(float delay) {
		yield return new WaitForSeconds(delay);
	}
}
