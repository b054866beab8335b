/*
 * Last-player-standing cup. At each wave end, a sole survivor gains a point and the round ends;
 * reaching scoreTarget ends the whole game with that player as winner. If every player dies, the
 * round ends with no point awarded.
 */
using UnityEngine;

public class GameMode_cupSingle : GameMode {

	public override void PostAwake () {
        noMissionPanelLandscape = true;
    }

	public override void AllPlayersDead () {
		base.AllPlayersDead();
		CheckPlayersDead ();
	}

	public override void StartGame () {
		// roundOver makes the next GameMode Awake keep PLAYERSCORE rather than resetting it.
		Persistence.roundEndStatus = Persistence.StatusType.roundOver;
		showLastWordsBubble = false;
		ScoreDisplayManager.Instance.SetScoreDisplayMode (ScoreDisplayManager.ScoreModes.cup);
		ScoreDisplayManager.Instance.gameObject.BroadcastMessage ("SetTitle", scoreTarget + " " + TranslationManager.GetRandomUITranslation("gameMode_scoreDisplay_cupSingle"), SendMessageOptions.DontRequireReceiver);
	}

	public override void EndWaveCheck () {
		CheckCupSingleEnd ();
	}

	/// <summary>
	/// Returns at once if the game is already over.
	/// </summary>
	void CheckPlayersDead() {
		if (Control.Instance.mode == Control.State.gameover)
			return;

		Control.Instance.autoNextRound = true;
		Persistence.roundEndStatus = Persistence.StatusType.roundOver;
		showLastWordsBubble = true;

        Persistence.SPAWNATTACH.BroadcastMessage("KillPlayer", SendMessageOptions.DontRequireReceiver);

		Control.Instance.GameOver ();
		ScoreDisplayManager.Instance.gameObject.BroadcastMessage ("SetScores");
		GuiMultiplayerEndMessages.Instance.ShowPanel ();
        GuiMultiplayerEndMessages.Instance.SetTitle (TranslationManager.GetRandomUITranslation ("gameMode_scoreDisplay_roundOver"));
		GuiMultiplayerEndMessages.Instance.StartCountDown (4);
	}

	void CheckCupSingleEnd () {
		if (Control.Instance.mode == Control.State.gameover)
			return;



		Control.Instance.autoNextRound = true;
		// Nothing ends while more than one player is left, though autoNextRound is still set.
		if( Control.Instance.currentPlayers == 1 ) {
			Control.Instance.stopOverride = true;
			// The survivor is the entry of playersInGame that equals 1.
			for( int i = 0; i < Control.Instance.playersInGame.Length; i++ ) {
				if( Control.Instance.playersInGame[i] == 1 ) {
					Control.Instance.roundWinner = i;
					Control.Instance.shakeOverride = true;
					Persistence.PLAYERSCORE[i]++;
					if(Persistence.PLAYERSCORE[i] >= scoreTarget) {
                        showLastWordsBubble = false;
						Control.Instance.gameWinner = i;
						Persistence.roundEndStatus = Persistence.StatusType.gameOver;
						Control.Instance.shakeOverride = false;
						Control.Instance.GameOver();
						ScoreDisplayManager.Instance.gameObject.BroadcastMessage("SetScores");
						ScoreDisplayManager.Instance.gameObject.BroadcastMessage("SetWinner");
                        GuiMultiplayerEndMessages.Instance.ShowPanel();
                        GuiMultiplayerEndMessages.Instance.SetTitle(TranslationManager.GetRandomUITranslation("gameMode_scoreDisplay_gameOver"));
						GuiMultiplayerEndMessages.Instance.SetDescription(TranslationManager.GetRandomUITranslation("generic_player") + " " + (Control.Instance.gameWinner + 1) + " " + TranslationManager.GetRandomUITranslation("generic_wins"));
						GuiMultiplayerEndMessages.Instance.StartCountDown (4,4);
						// Returning here skips the round-over branch, so the game-over panel is
						// the only one shown.
						return;
					}
				}
			}
			showLastWordsBubble = false;
			Control.Instance.GameOver();
			ScoreDisplayManager.Instance.gameObject.BroadcastMessage("SetScores");

			// The camera targets the playersList entry at the roundWinner index.
			InGameShotCam.Instance.GameOver (CreatePlayers.Instance.playersList[Control.Instance.roundWinner].gameObject);
			GuiMultiplayerEndMessages.Instance.ShowPanel ();
            GuiMultiplayerEndMessages.Instance.SetTitle(TranslationManager.GetRandomUITranslation("gameMode_scoreDisplay_roundOver"));
			GuiMultiplayerEndMessages.Instance.StartCountDown (4);
        }
    }

    /// <summary>
    /// The target comes straight from GameSettings.CONTROL_CUPWINSCORE.
    /// </summary>
    public override void SetScoreModeTarget () {
		scoreTarget = GameSettings.CONTROL_CUPWINSCORE;
	}
}
