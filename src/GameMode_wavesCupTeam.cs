/*
 * Runs a two-team mode scored by waves, with each team's total kept in Persistence.TEAMSCORE.
 * EndWaveCheck adds one point per player flagged 1 in playersInGame to that player's team and
 * records in bestTeamWaves which teams had such a player. It ends the game once a team has reached
 * the target and leads. When all players die before that, CheckTeamCupEnd names the round winner
 * from the last wave's bestTeamWaves and starts the next round automatically.
 */
using UnityEngine;

public class GameMode_wavesCupTeam : GameMode {
    public override void PostAwake()
    {
        noMissionPanelLandscape = true;
    }

    public override void SetScoreModeTarget()
    {
        teamMode = true;

        playersTargets = Control.PLAYERS;

        if (Control.PLAYERS == 8) playersTargets = 6;

        // The per-team target scales with team size, with 8 players counted as 6. With
        // CONTROL_TEAMWAVESWIN at 30 from GameSettings.Start, 4 players need 30 × 2 = 60 and 8
        // players need 30 × 3 = 90.
        scoreTarget = GameSettings.CONTROL_TEAMWAVESWIN * (playersTargets / 2);
    }

    public override void AllPlayersDead()
    {
        base.AllPlayersDead();
        CheckTeamCupEnd();
    }

    public override void StartGame()
    {
        ScoreDisplayManager.Instance.SetScoreDisplayMode(ScoreDisplayManager.ScoreModes.team);
        ScoreDisplayManager.Instance.gameObject.BroadcastMessage("SetTitle", TranslationManager.GetRandomUITranslation("generic_waves"));
        ScoreDisplayManager.Instance.gameObject.BroadcastMessage("SetDescription", scoreTarget + " " + TranslationManager.GetRandomUITranslation("generic_needed"));
    }

    public override void EndWaveCheck()
    {
        // Cleared each wave so bestTeamWaves reflects only this wave. It is a 0/1 flag per team,
        // while TEAMSCORE grows by one per flagged player, so a team with two flagged players
        // gains 2.
        bestTeamWaves[0] = 0;
        bestTeamWaves[1] = 0;

        for (int i = 0; i < Control.Instance.playersInGame.Length; i++)
        {
            if (Control.Instance.playersInGame[i] == 1)
            {
                if (i < Control.PLAYERS / 2)
                {
                    Persistence.TEAMSCORE[0]++;
                    bestTeamWaves[0] = 1;
                }
                else
                {
                    Persistence.TEAMSCORE[1]++;
                    bestTeamWaves[1] = 1;
                }
            }
        }

        CheckTeamCupScores();
    }

    void CheckTeamCupEnd()
    {
        Persistence.roundEndStatus = Persistence.StatusType.roundOver;
        Control.Instance.autoNextRound = true;

        // When both teams or neither team had a flagged player in the last checked wave, neither
        // branch runs, and roundWinner and winner keep their earlier values.
        if (bestTeamWaves[0] > bestTeamWaves[1])
        {
            Control.Instance.roundWinner = 0;
            winner = TranslationManager.GetRandomUITranslation("generic_left");
        }
        else if (bestTeamWaves[1] > bestTeamWaves[0])
        {
            Control.Instance.roundWinner = 1;
            winner = TranslationManager.GetRandomUITranslation("generic_right");
        }

        Control.Instance.GameOver();
        GuiMultiplayerEndMessages.Instance.ShowPanel();

        GuiMultiplayerEndMessages.Instance.SetTitle(TranslationManager.GetRandomUITranslation("gameMode_scoreDisplay_roundOver"));
        GuiMultiplayerEndMessages.Instance.StartCountDown(4);
    }

    void CheckTeamCupScores()
    {
        if (Persistence.TEAMSCORE[0] >= scoreTarget || Persistence.TEAMSCORE[1] >= scoreTarget)
        {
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
            else
            {
                return;
            }

            Control.Instance.autoNextRound = true;
            Persistence.roundEndStatus = Persistence.StatusType.gameOver;
            showLastWordsBubble = false;
            Debug.Log("WINNER LASTWORDS NEEDED");
            Control.Instance.GameOver();
            GuiMultiplayerEndMessages.Instance.ShowPanel();

            GuiMultiplayerEndMessages.Instance.SetTitle(TranslationManager.GetRandomUITranslation("gameMode_scoreDisplay_gameOver"));
            GuiMultiplayerEndMessages.Instance.SetDescription(TranslationManager.GetRandomUITranslation("generic_team") + " " + winner + " " + TranslationManager.GetRandomUITranslation("generic_wins"));
            GuiMultiplayerEndMessages.Instance.StartCountDown(4, 4f);
        }
    }
}
