/*
 * Calls a named method on this object and its children once a wait has passed, measured in real
 * time and unaffected by Time.timeScale, from the last SetNextFunction or ClearUpdater. A waitTime
 * of -1 means disarmed, and firing disarms it again.
 */
using UnityEngine;

public class NewUpdateTimer : MonoBehaviour {

	private string nextFunction;
	private float startTime;
	private float waitTime = -1.0f;
	string fnct = string.Empty;
	
	public void SetNextFunction(string callFunction, float wait){
		ClearUpdater();
		waitTime = wait;
		nextFunction = callFunction;
	}
	
	public void ClearUpdater()
	{
		waitTime = -1.0f;
		fnct = string.Empty;
		startTime = Time.realtimeSinceStartup;
	}
	
	public void SetWait(float wait){
		waitTime = wait;
	}
	public void SetFunction(string callFunction){
		nextFunction = callFunction;
	}
	 
	void GameTimer(){
		 
		if(waitTime == -1.0f) {
			return;
		}
		
		if (Time.realtimeSinceStartup - startTime > waitTime) {
			waitTime = -1.0f;
			fnct = nextFunction;
			nextFunction = string.Empty;
			gameObject.BroadcastMessage(fnct, SendMessageOptions.DontRequireReceiver);
		}
	}
		
	void Update (){
		GameTimer();
	}
}
