/*
 * Runs a one-shot delayed call. After the set wait in real seconds, it broadcasts the stored
 * method name to this object and its children, then returns to idle.
 */
using UnityEngine;

public class UpdateTimer : MonoBehaviour 
{
	private string nextFunction;
	private float waitCounter = -1;
	private float waitTime = -1;
	private string fnct = string.Empty;
	
	public void SetNextFunction(string callFunction, float wait)
	{
		waitTime = wait;
		nextFunction = callFunction;
		waitCounter = 0f;
	}
	
	public void ClearUpdater()
	{
		waitCounter = -1;
		waitTime = -1;
		fnct = string.Empty;
	}
	
	public void SetWait(float wait)
	{
		waitTime = wait;
		waitCounter = 0;
	}
	
	public void SetFunction(string callFunction)
	{
		nextFunction = callFunction;
	}
	
	private void GameTimer()
	{
		// A waitTime of -1 marks the idle state, set at start, after each firing and by
		// ClearUpdater.
		if(waitTime == -1)
		{
			return;
		}
		
		// Unscaled, so the wait runs in real time during slow motion and a pause.
		waitCounter += Time.unscaledDeltaTime;
		
		if(waitCounter >= waitTime)
		{
			// Resets before broadcasting, so a receiver can schedule the next call with
			// SetNextFunction without it being overwritten.
			waitCounter = -1;
			waitTime = -1;
			fnct = nextFunction;
			nextFunction = string.Empty;
			BroadcastMessage(fnct,SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void Update () 
	{
		GameTimer();
	}
}
