/*
 * Runs the single-player high-score game mode, turning off revenge mode and its hint on wake. When
 * all players die, the first death can open a one-time continue offer if continues are enabled in
 * the options and Persistence.JUMPPADS is off. A second death, or the continue timing out, ends
 * the game with a last-words bubble and a sound chosen by whether a new high score was set. Taking
 * a photo shows teasers unless a continue is pending.
 */
using UnityEngine;

public class GameMode_highscoreRun : GameMode {

    bool highscoreBeaten = false;
    bool continueUsed = false;
    bool tempJmpPads = false;

	public override void Awake ()
	{
        base.Awake();
        revengeMode = false;
        noRevengeHint = true;
	}

    public override void NewHighScore()
    {
        if (!highscoreBeaten)
        {
            highscoreBeaten = true;
        }
    }

    public override void PhotoTaken()
    {

        if (!Persistence.JUMPPADS)
        {
            if (!Control.Instance.isWaitingContinue) Control.Instance.ShowTeasers();
            GUIGame.Instance.HidePhotoShareExplain();
        }
    }

    public override void ContinueTimeoutDone()
    {

        // Set before calling AllPlayersDead so that call takes the game-over branch instead of
        // offering the continue a second time.
        continueUsed = true;
        AllPlayersDead();
        Control.Instance.ShowTeasers();
        GUIGame.Instance.HidePhotoShareExplain();
    }

    public override void AllPlayersDead()
    {
        if (!continueUsed && !Persistence.JUMPPADS && OptionsManager.useContinue)
        {
            Control.Instance.WaitForContinue();
            GUIGame.Instance.StartContinue();
            continueUsed = true;
        }
        else
        {
            Control.Instance.GameOver();
            LastWordsBubble.Instance.ShowLastWords(LastWordsBubble.Reason.death);
            if (Control.Instance.newHiScore)
            {
                SoundManager.Instance.BeatPlay("endBig01");
            }
            else
            {
                SoundManager.Instance.BeatPlay("_gameOver");
            }

            if (Persistence.FASTFFORWARDTESTING)
            {
                GuiMultiplayerEndMessages.Instance.StartCountDown(3);
            }
        }
    }

    public override void StartGame()
    {

    }

    public override void EndWaveCheck()
    {

    }

}
