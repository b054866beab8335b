/*
 * Hint to swipe, shown in up to maxSwipeShown games. GameReady completes with prefs written once
 * the count reaches that limit. With more than two characters it always queues the comment on the
 * first showing, and later only when GRND.Range(0, 3) is below 2. Swiped completes without writing
 * prefs, so the manager creates this tutorial again the next time it builds tutorials.
 */
using UnityEngine;

public class Tutorial_Swiping : TutorialBaseClass
{
    /// <summary>
    /// Set in Awake, so code that reads it before any instance exists sees 0.
    /// </summary>
    static public int maxSwipeShown;
    void Awake()
    {
        maxSwipeShown = 3;
        myType = TutorialManager.Tutorial.Swiping;
    }

    public override void GameReady()
    {
        if (OptionsManager.swipeTutorialShown >= maxSwipeShown)
        {
            TutorialDone(true);
            return;
        }

        if (CharacterClassData.Instance.totalCharacters > 2)
        {
            if (OptionsManager.swipeTutorialShown == 0)
            {
                Persistence.commentsQueue.Add(TranslationManager.GetRandomUITranslation("tutorial_swipe_comment"));
            }
            else if (GRND.Range(0, 3) < 2)
            {
                Persistence.commentsQueue.Add(TranslationManager.GetRandomUITranslation("tutorial_swipe_comment"));
            }
        }
    }

    public override void Swiped()
    {
        TutorialDone(false);
        // The counter rises on each swipe, which moves GameReady closer to the limit that writes
        // the pref.
        OptionsManager.swipeTutorialShown++;
        InGameBubbleManager.Instance.HideBubble();
    }

    void DoTutorial()
    {
    }
}
