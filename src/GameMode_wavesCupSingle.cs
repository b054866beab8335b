/*
 * Runs a free-for-all mode won by the first single player to collect a set number of wave points,
 * tracked in Persistence.PLAYERSCORE. Each EndWaveCheck gives a point to every player flagged 1 in
 * playersInGame, then checks for a winner. When all players die, the round ends instead and the
 * next one starts automatically. currentTargetScore starts at the configured target and rises
 * while several players are tied at or above it.
 */
using UnityEngine;

public class GameMode_wavesCupSingle : GameMode {

    int currentTargetScore = 0;

    int winnerPlayer = 0;
    int winners = 0;

    public override void SetScoreModeTarget()
    {
        scoreTarget = GameSettings.CONTROL_SINGLEWAVESWIN;
        currentTargetScore = scoreTarget;
    }

    public override void AllPlayersDead()
    {
        base.AllPlayersDead();
        RoundOver();
    }

    public override void StartGame()
    {
        // Reset from scoreTarget at each game start, so a target raised by an earlier tie-break
        // starts again from the configured value.
        currentTargetScore = scoreTarget;

        Persistence.roundEndStatus = Persistence.StatusType.roundOver;
        showLastWordsBubble = false;


        ScoreDisplayManager.Instance.SetScoreDisplayMode(ScoreDisplayManager.ScoreModes.cup);

        ScoreDisplayManager.Instance.gameObject.BroadcastMessage("SetTitle", scoreTarget + " " + TranslationManager.GetRandomUITranslation("gameMode_scoreDisplay_wavesCupSingle"), SendMessageOptions.DontRequireReceiver);
    }

    public override void PostAwake()
    {
        noMissionPanelLandscape = true;
    }

    public override void EndWaveCheck()
    {
        for (int i = 0; i < Control.Instance.playersInGame.Length; i++)
        {
            if (Control.Instance.playersInGame[i] == 1)
            {
                Persistence.PLAYERSCORE[i]++;
            }
        }

        CheckTeamCupScores();
    }

    void RoundOver()
    {
        Persistence.roundEndStatus = Persistence.StatusType.roundOver;
        Control.Instance.autoNextRound = true;
        Control.Instance.GameOver();
        GuiMultiplayerEndMessages.Instance.ShowPanel();

        GuiMultiplayerEndMessages.Instance.SetTitle(TranslationManager.GetRandomUITranslation("gameMode_scoreDisplay_roundOver"));
        GuiMultiplayerEndMessages.Instance.StartCountDown(4);
    }

    void CheckTeamCupScores()
    {
        // Scores are pushed to the display before the winner check, so the display is refreshed
        // even when the game ends below.
        ScoreDisplayManager.Instance.BroadcastMessage("SetScores", SendMessageOptions.DontRequireReceiver);

        winners = 0;
        winnerPlayer = 0;

        for (int i = 0; i < Control.Instance.playersInGame.Length; i++)
        {
            if (Persistence.PLAYERSCORE[i] >= currentTargetScore)
            {
                winners++;
                winnerPlayer = i;
            }
        }

        if (winners == 0)
        {
            return;
        }
        else
        {
            // A tie at or above the target raises the bar by one instead of picking a winner. With
            // target 50, if players 0 and 2 both reach 50 the target becomes 51. If after the next
            // wave only player 2 is at 51, that player wins.
            if (winners > 1)
            {
                currentTargetScore++;
            }
            else
            {
                Control.Instance.autoNextRound = true;
                Persistence.roundEndStatus = Persistence.StatusType.gameOver;
                showLastWordsBubble = false;
                Control.Instance.GameOver();
                GuiMultiplayerEndMessages.Instance.ShowPanel();

                GuiMultiplayerEndMessages.Instance.SetTitle(TranslationManager.GetRandomUITranslation("gameMode_scoreDisplay_gameOver"));
                // winnerPlayer is zero-based, so index 2 is shown as player 3.
                GuiMultiplayerEndMessages.Instance.SetDescription(TranslationManager.GetRandomUITranslation("generic_player") + " " + (winnerPlayer + 1) + " " + TranslationManager.GetRandomUITranslation("generic_wins"));
                GuiMultiplayerEndMessages.Instance.StartCountDown(4, 4f);
            }
        }
    }
}
