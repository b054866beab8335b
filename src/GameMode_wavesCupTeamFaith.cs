/*
 * Runs the same team waves contest as the plain team cup mode, but removes all players and spawns
 * a fresh set whenever the mode changes or players respawn, with character changes turned off.
 * SpawnFaith gives each team its own pair of random values in the spawn data, splitting players
 * the same way EndWaveCheck splits team scores. EndWaveCheck adds points per team, and
 * CheckTeamCupScores ends the game when a team reaches the target and leads. AllPlayersDead closes
 * the round through CheckTeamCupEnd.
 */
using UnityEngine;
using DG.Tweening;

public class GameMode_wavesCupTeamFaith : GameMode {

    int numPlayers;

    public override void PostAwake()
    {
        noMissionPanelLandscape = true;
        allowCharacterChange = false;
    }

    public override void GameModeChange()
    {
        PrepareFaithBattle();
    }

    public override void RespawnPlayers()
    { 
        PrepareFaithBattle();
    }

    void PrepareFaithBattle()
    {
        // Both GameModeChange and RespawnPlayers go through here, so a mode change and a respawn
        // rebuild the players in the same way.
        CreatePlayers.Instance.StartDeletePlayers();
        SpawnFaith();
    }

    public override void CleanUp()
    {
        CreatePlayers.Instance.StartDeletePlayers();
    }

    public void SpawnFaith ()
    {
        // Offsets are set up once, before the loop and ahead of every SpawnPlayer call.
        CreatePlayers.Instance.PlayerPositionOffsets();

        int num = Control.PLAYERS;
       
        for (int i = 0; i < num; i++)
        {
            // Each player keeps its own array: the spawned player holds on to it.
            int[] entryData = new int[2];
            entryData[0] = 10;

            // Random.Range with int arguments excludes the upper bound, so the first half of the
            // players draws 0 or 1 and the rest draw 2 or 3. The float half matches the integer
            // split used for scoring. With 3 players, 1 ≤ 1.5 puts index 0 in the first half and 2
            // > 1.5 keeps index 1 out, just as i < 3 / 2 does.
            if (i + 1 <= num * 0.5f)
            {
                entryData[1] = UnityEngine.Random.Range(0, 2);
            }
            else
            {
                entryData[1] = UnityEngine.Random.Range(2, 4);
            }

            CreatePlayers.Instance.SpawnPlayer(i, entryData, CreatePlayers.SpawnMode.init);
        }
    }

    public override void SetScoreModeTarget()
    {
        teamMode = true;

        playersTargets = Control.PLAYERS;

        if (Control.PLAYERS == 8) playersTargets = 6;

        // With CONTROL_TEAMWAVESWIN at 30, 4 players give 60, and 8 players, counted as 6, give
        // 90.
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
        // Reset per wave, then set to 1 for each team that has at least one player flagged 1.
        // TEAMSCORE instead grows by the number of such players.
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

        // If both teams or neither team had a flagged player in the last wave, roundWinner and
        // winner keep their earlier values.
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
