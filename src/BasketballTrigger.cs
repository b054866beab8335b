/*
 * Scores a point when a ball enters this trigger during gameplay, crediting the player stored on
 * the ball's TrollShell and refreshing the score display.
 */
using UnityEngine;

public class BasketballTrigger : MonoBehaviour {
    PlayerClass pClass;
    TrollShell ts;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider col) {
        if (Control.Instance.mode != Control.State.gameplay)
            return;

        if (col.CompareTag("ball")) {
            ts = col.GetComponent<TrollShell>();
            // wasCounted lets each ball score only once, even if it enters the trigger again.
            if (ts.wasCounted)
                return;
            ts.wasCounted = true;
            pClass = ts.playerClass;

            pClass.superTrolling.HoopsQuickenRespawn();
            // The score slot is chosen by the player's number, and SetScores is broadcast so that
            // the display children redraw.
            Persistence.PLAYERSCORE[pClass.pID.myPlayerNum]++;
            ScoreDisplayManager.Instance.BroadcastMessage("SetScores", SendMessageOptions.DontRequireReceiver);
            SoundManager.Instance.BeatPlay("stunt2", 0f, 1f);
        }        
    }

}
