/*
 * On the start screen, shows a random queued comment as a clickable player bubble. After nextWait
 * seconds, and once Control exists, the timer re-arms for 5 to 6.5 s; one comment is shown and
 * removed from the queue only if the queue has entries, comments aren't locked and the mode is
 * startscreen.
 */
using UnityEngine;

public class StartScreenTipManager : MonoBehaviour {
	float counter;
	float nextWait;
	float displayTime = 3f;
	float waitTime = 2f;
	
	void Start () {

		nextWait = waitTime;
		// Start runs after the first OnEnable, so this value wins at first: 2 × 0.65 = 1.3 s
		// already counted, so the first check comes after 0.7 s.
		counter = waitTime *0.65f;

	}

	void OnEnable(){
		counter = nextWait * 0.75f;
	}

	// Update is called once per frame
	void Update () {
		counter += Time.deltaTime;
		if(counter < nextWait){
			return;
		}
		
		if(Control.Instance == null){
			return;
		}

		nextWait = displayTime + waitTime + GRND.Range(0f, 1.5f);
		counter = 0;

		if(Persistence.commentsQueue.Count == 0){
			return; 
		}

		

		if(TutorialManager.Instance.GetCommentsLock()){
			return;
		}

		if(Control.Instance.mode != Control.State.startscreen){
			return;
		}

		
		int rand = GRND.Range(0, Persistence.commentsQueue.Count);
		string selectedComment = Persistence.commentsQueue[rand];
		Persistence.commentsQueue.RemoveAt(rand);

		InGameBubbleManager.Instance.ShowRandomPlayerText(selectedComment, displayTime);
		InGameBubbleManager.Instance.SetClickHide(true);

	}


}
