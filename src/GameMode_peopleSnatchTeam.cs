/*
 * Runs a two-team mode in which collected people add to their team's tally, kept in
 * Persistence.TEAMSCORE. SetScoreModeTarget fixes the target and StartGame shows it. Each
 * Collected call for the people type goes through CollectionEval, which ends the whole game once a
 * team reaches the target. If every player dies first, the base handling runs and the round ends,
 * with the next round started automatically after the countdown.
 */
using UnityEngine;

public class GameMode_peopleSnatchTeam : GameMode {
    public override void PostAwake()
    {
        noMissionPanelLandscape = true;
    }

    public override void AllPlayersDead()
    {
        base.AllPlayersDead();   
        PeopleSnatchCupRoundEnd();
    }

    void PeopleSnatchCupRoundEnd()
    {
        Persistence.roundEndStatus = Persistence.StatusType.roundOver;
        Control.Instance.autoNextRound = true;
        Control.Instance.GameOver();
        GuiMultiplayerEndMessages.Instance.ShowPanel();

        GuiMultiplayerEndMessages.Instance.SetTitle(TranslationManager.GetRandomUITranslation("gameMode_scoreDisplay_roundOver"));
        GuiMultiplayerEndMessages.Instance.StartCountDown(4);
    }

    public override void StartGame()
    {
        ScoreDisplayManager.Instance.SetScoreDisplayMode(ScoreDisplayManager.ScoreModes.team);
        ScoreDisplayManager.Instance.gameObject.BroadcastMessage("SetTitle", TranslationManager.GetRandomUITranslation("generic_passengers"));
        ScoreDisplayManager.Instance.gameObject.BroadcastMessage("SetDescription", scoreTarget + " " + TranslationManager.GetRandomUITranslation("generic_needed"));
    }

    public override void Collected(PoolHelper.Prop whatProp, int plr)
    {
        if (whatProp == PoolHelper.Prop.people)
        {
            CollectionEval(plr);
        }
    }

    public void CollectionEval(int plr)
    {
        // Players in the lower half of the indices form team 0 (left) and the rest form team 1
        // (right). With 4 players, indices 0 and 1 score for team 0 and indices 2 and 3 score for
        // team 1. With an odd count such as 3, only index 0 is on team 0 because 3 / 2 is 1.
        if (plr < Control.PLAYERS / 2)
        {
            Persistence.TEAMSCORE[0]++;
        }
        else
        {
            Persistence.TEAMSCORE[1]++;
        }

        if (Persistence.TEAMSCORE[0] >= scoreTarget || Persistence.TEAMSCORE[1] >= scoreTarget)
        {
            Persistence.roundEndStatus = Persistence.StatusType.gameOver;
            Control.Instance.autoNextRound = true;

            Control.Instance.stopOverride = true;

            if (Persistence.TEAMSCORE[0] > Persistence.TEAMSCORE[1])
            {
                Control.Instance.gameWinner = 0;
                winner = TranslationManager.GetRandomUITranslation("generic_left");
            }
            else if (Persistence.TEAMSCORE[1] > Persistence.TEAMSCORE[0])
            {
                Control.Instance.gameWinner = 1;
                winner = TranslationManager.GetRandomUITranslation("generic_right");
            }

            showLastWordsBubble = false;
            Control.Instance.GameOver();
            GuiMultiplayerEndMessages.Instance.ShowPanel();

            GuiMultiplayerEndMessages.Instance.SetTitle(TranslationManager.GetRandomUITranslation("gameMode_scoreDisplay_gameOver"));
            GuiMultiplayerEndMessages.Instance.SetDescription(TranslationManager.GetRandomUITranslation("generic_team") + " " + winner + " " + TranslationManager.GetRandomUITranslation("generic_wins"));
            GuiMultiplayerEndMessages.Instance.StartCountDown(4, 4f);
        }
    }

    public override void SetScoreModeTarget()
    {
        teamMode = true;

        // With 8 players the target is sized as if 6 were playing, and integer division then gives
        // the team size. With CONTROL_TEAMPEOPLEWIN at 5, as set in GameSettings.Start, 4 players
        // need 5 × 2 = 10 and 8 players need 5 × 3 = 15.
        playersTargets = Control.PLAYERS;

        if (Control.PLAYERS == 8) playersTargets = 6;

        scoreTarget = GameSettings.CONTROL_TEAMPEOPLEWIN * (playersTargets / 2);
    }
}
