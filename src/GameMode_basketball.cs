/*
 * Timed hoop mode. StartGame starts a 30-second countdown that FixedUpdate runs and shows in the
 * cup score title; when it expires, a single highest player score wins the game. A separate timer
 * broadcasts KillPlayer 0.6 seconds after StartGame or StartWaves. Start disables the main spawner
 * and shows the hoop, and OnDestroy hides it again.
 */
using UnityEngine;

public class GameMode_basketball : GameMode {
	bool highscoreBeaten;
	bool continueUsed;

    /// <summary>
    /// Countdown parts; miliseconds counts hundredths of a second down from 100.
    /// </summary>
    float minutes;
    float seconds;
    float miliseconds;
    float timeval;

    bool timeUp;

    float gameTime = 30;

    /// <summary>
    /// -1 means idle; from 0 it counts up until the KillPlayer broadcast resets it.
    /// </summary>
    float timer = -1;

    int winnerPlayer;

	public override void PostAwake () {
        noRevengeHint = true;
        noMissionPanelLandscape = true;
        Control.Instance.mainSpawner.SetActive(false);
        timer = -1;
	}

	// Use this for initialization
	void Start () {
		basketball = true;
		revengeMode = true;
        bombsAllowed = false;
        initShellSpawnWait = 0.1f;
        Control.Instance.mainSpawner.SetActive(false);
        bombsAllowed = false;
        minShellWait = 2;
        maxShellWait = 2;
		HoopGame.Instance.ShowHoop ();
	}

    public void OnDestroy()
    {
        HoopGame.Instance.HideHoop();
    }

	public override void NewHighScore () {

	}

	public override void StartGame () {
        seconds = gameTime;
        miliseconds = 0;
        timer = 0;

		ScoreDisplayManager.Instance.SetScoreDisplayMode (ScoreDisplayManager.ScoreModes.cup);
		GUI_cupScores.Instance.title.alignment = TMPro.TextAlignmentOptions.Left;
        ScoreDisplayManager.Instance.gameObject.BroadcastMessage("SetTitle", string.Empty,SendMessageOptions.DontRequireReceiver);
	}

	public override void StartWaves() {
        timer = 0;
	}

	public override void PhotoTaken () {
	}


	public override void ContinueTimeoutDone () {
	}



    void FixedUpdate() {
        // Waiting to kill player thats missing
        if (timer >= 0) {
            // Inside FixedUpdate, Time.deltaTime is the fixed step.
            timer += Time.deltaTime;
        }

        // Kill player after throw
        if (timer > 0.6f) {
            timer = -1;
            Control.Instance.shakeOverride = true;
            Persistence.SPAWNATTACH.BroadcastMessage("KillPlayer", SendMessageOptions.DontRequireReceiver);
        }

        if (Control.Instance.mode == Control.State.gameover)
            return;

    if (!timeUp) {
        // Takes one second whenever the hundredths run out. From 30 and 0, the first step gives 29
        // and 100, then 98 after a 0.02 s step. The end check below runs after the subtraction, so
        // the last second ends at 0 instead of wrapping.
        if (miliseconds <= 0) {
           if (seconds <= 0) {
              minutes--;
              seconds = 59;
           } else if (seconds >= 0) {
              seconds--;
           }
             miliseconds = 100;
          }
        miliseconds -= Time.deltaTime * 100;
    }
    
    if ((seconds <= 0 && miliseconds <= 0) || timeUp) {
        timeUp = true;
        seconds = 0;
        miliseconds = 0;
        
        // whatIsBiggest starts at 0, so when all scores are zero no winner is set and the count
        // below equals the array length.
        int whatIsBiggest = 0;
        int whatIsMost = 0;
        for (int player = 0; player < Persistence.PLAYERSCORE.Length; player++) {
            if (Persistence.PLAYERSCORE[player] > whatIsBiggest) { 
                winnerPlayer = player;
                whatIsBiggest = Persistence.PLAYERSCORE[player];
            }
        }

        for (int player = 0; player < Persistence.PLAYERSCORE.Length; player++) {
            if (Persistence.PLAYERSCORE[player] == whatIsBiggest)
                whatIsMost++;
        }

        // Ends only on a unique top score. Scores 3, 5, 2, 1 make player 2 the winner, while 3, 5,
        // 5, 1 end nothing; timeUp stays set, so the check repeats each step until one score
        // leads.
        if (whatIsMost == 1) {

            Control.Instance.autoNextRound = true;
            Control.Instance.GameOver ();  
            UM_SocialManager.WriteHoops(whatIsBiggest);
            GuiMultiplayerEndMessages.Instance.ShowPanel ();
            GuiMultiplayerEndMessages.Instance.SetTitle (TranslationManager.GetRandomUITranslation ("gameMode_scoreDisplay_gameOver"));
            GuiMultiplayerEndMessages.Instance.SetDescription (TranslationManager.GetRandomUITranslation("generic_player") + " " + (winnerPlayer+1) + " " + TranslationManager.GetRandomUITranslation("generic_wins"));
            GuiMultiplayerEndMessages.Instance.StartCountDown (4,4);
        }
    }

        // Shows seconds and two-digit hundredths, e.g. "12:07".
        if (Control.Instance.mode == Control.State.gameplay && GUI_cupScores.Instance != null) {
            GUI_cupScores.Instance.title.text = TranslationManager.GetRandomUITranslation("gameMode_scoreDisplay_basketball") + " "  + string.Format("{0}:{1:00}",seconds,(int)miliseconds);
        }
    }



    public override void AllPlayersDead () {
	}

	public override void EndWaveCheck () {

	}

}
