/*
 * Team coin race. Each collected coin adds a point to the collecting player's team, and the first
 * team to reach scoreTarget ends the game with a winner message. When all players die, the round
 * ends and the next one starts automatically.
 */
using UnityEngine;

public class GameMode_coinCupTeam : GameMode {

	public override void PostAwake () {
		noMissionPanelLandscape = true;
	}

	/// <summary>
	/// The base call shows the last-words bubble before the round-end panel.
	/// </summary>
	public override void AllPlayersDead () {
        base.AllPlayersDead();
        CoinCupRoundEnd ();

    }

	void CoinCupRoundEnd() {
		Control.Instance.autoNextRound = true;
		// roundOver makes the next GameMode Awake keep the scores instead of resetting them.
		Persistence.roundEndStatus = Persistence.StatusType.roundOver;
		Control.Instance.GameOver ();
		GuiMultiplayerEndMessages.Instance.ShowPanel ();
        GuiMultiplayerEndMessages.Instance.SetTitle (TranslationManager.GetRandomUITranslation("gameMode_scoreDisplay_roundOver"));
		GuiMultiplayerEndMessages.Instance.StartCountDown (4);
	}

	public override void Collected (PoolHelper.Prop whatProp, int plr) {
		if(whatProp == PoolHelper.Prop.coin)
			CollectionEval (plr);
	}

	/// <summary>
	/// Players below Control.PLAYERS/2 form team 0 and the rest form team 1. With four players,
	/// players 0 and 1 score for team 0, and players 2 and 3 for team 1.
	/// </summary>
	public void CollectionEval (int plr) {
		
		if(plr < Control.PLAYERS/2)
			Persistence.TEAMSCORE[0]++;
		else Persistence.TEAMSCORE[1]++;
		
		if(Persistence.TEAMSCORE[0] >= scoreTarget || Persistence.TEAMSCORE[1] >= scoreTarget ) {
            Persistence.roundEndStatus = Persistence.StatusType.gameOver;
            Control.Instance.autoNextRound = true;
            Control.Instance.stopOverride = true;
            // When the team scores are equal, neither gameWinner nor winner is assigned here.
            if(Persistence.TEAMSCORE[0] > Persistence.TEAMSCORE[1]) {
				Control.Instance.gameWinner = 0;
				winner = TranslationManager.GetRandomUITranslation("generic_left");
			} else if(Persistence.TEAMSCORE[1] > Persistence.TEAMSCORE[0]) {
				winner = TranslationManager.GetRandomUITranslation("generic_right");
				Control.Instance.gameWinner = 1;
			} 
			showLastWordsBubble = false;
			Control.Instance.GameOver();
            GuiMultiplayerEndMessages.Instance.ShowPanel();
            GuiMultiplayerEndMessages.Instance.SetTitle(TranslationManager.GetRandomUITranslation("gameMode_scoreDisplay_gameOver"));
            UnityEngine.Debug.Log("WINNER LASTWORDS NEEDED");
            GuiMultiplayerEndMessages.Instance.SetDescription(TranslationManager.GetRandomUITranslation("generic_team") +" " + winner + " " + TranslationManager.GetRandomUITranslation("generic_wins"));
            GuiMultiplayerEndMessages.Instance.StartCountDown(4,4);
        } 
    }

    public override void StartGame () {
		ScoreDisplayManager.Instance.SetScoreDisplayMode (ScoreDisplayManager.ScoreModes.team);


		ScoreDisplayManager.Instance.gameObject.BroadcastMessage ("SetTitle", TranslationManager.GetRandomUITranslation ("generic_coins"));

		ScoreDisplayManager.Instance.gameObject.BroadcastMessage ("SetDescription", scoreTarget + " " + TranslationManager.GetRandomUITranslation ("generic_needed"));
	}


	/// <summary>
	/// Eight players are counted as six, so eight players give a target of 3 × CONTROL_TEAMCOINSWIN
	/// and four give 2 ×.
	/// </summary>
	public override void SetScoreModeTarget () {
		teamMode = true;
		playersTargets = Control.PLAYERS;
		if(Control.PLAYERS == 8)
			playersTargets = 6;
		scoreTarget = GameSettings.CONTROL_TEAMCOINSWIN * (playersTargets/2);
	}
}
