/*
 * Shows a hint to jump higher after a run that beat fewer than two waves; -1 never triggers it.
 * For the first sessionTresh games of a session the hint always fires, and after that only when a
 * GRND draw whose range grows with games started is at most sessionTresh. With INSTANTRESTART the
 * hint waits in showIngame until FixedUpdate sees gameplay mode; otherwise it is added to
 * Persistence.commentsQueue. This class never calls TutorialDone, so it stays in the manager's
 * list.
 */
using UnityEngine;

public class Tutorial_JumpHigher : TutorialBaseClass
{
    bool showIngame = false;
    int sessionTresh = 3;
    void Awake()
    {
        myType = TutorialManager.Tutorial.JumpHigher;
    }

    private void FixedUpdate()
    {
        if(showIngame)
        {
            if(Control.Instance!=null)
            {
                if(Control.Instance.mode==Control.State.gameplay)
                {
                    // The flag is cleared first, so each request shows the bubble once.
                    showIngame = false;
                    InGameBubbleManager.Instance.ShowRandomPlayerText(TranslationManager.GetRandomUITranslation("tutorial_jumpHigher_comment"), 2f);
                    InGameBubbleManager.Instance.SetClickHide(true);
                }
            }
        }
    }

    public override void GameReady()
    {
        if (StatisticsManager.totalGamesStartedThisSession < sessionTresh)
        {
            if (Persistence.wavesBeatenLastRun < 2 && Persistence.wavesBeatenLastRun != -1)
            {
                if (Persistence.INSTANTRESTART)
                {
                    showIngame = true;
                }
                else
                {
                    Persistence.commentsQueue.Add(TranslationManager.GetRandomUITranslation("tutorial_jumpHigher_comment"));
                }
            }
        }
        else if (Persistence.wavesBeatenLastRun < 2 && Persistence.wavesBeatenLastRun != -1) //didn't beat first wave last run
        {
            // The range grows with games started while the cutoff stays at 3, so later in a
            // session the hint comes up less often.
            int probability = GRND.Range(0, StatisticsManager.totalGamesStartedThisSession + 1);
            if (probability > sessionTresh)
            {
                return;
            }
            if (Persistence.INSTANTRESTART)
            {
                showIngame = true;
            }
            else
            {
                Persistence.commentsQueue.Add(TranslationManager.GetRandomUITranslation("tutorial_jumpHigher_comment"));
            }
        }
    }
}
