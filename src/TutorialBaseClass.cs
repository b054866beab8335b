/*
 * Base class for tutorial components: subclasses set myType, TutorialManager calls the GameReady
 * and Swiped hooks, and TutorialDone reports completion, writing prefs unless told not to.
 */
using UnityEngine;

public class TutorialBaseClass : MonoBehaviour
{
    public TutorialManager.Tutorial myType;

    public virtual void TutorialDone()
    {
        TutorialManager.Instance.TutorialCompleted(myType, this, true);
    }

    public virtual void TutorialDone(bool writePrefs)
    {
        TutorialManager.Instance.TutorialCompleted(myType, this, writePrefs);
    }

    public virtual void GameReady()
    {

    }

    public virtual void Swiped()
    {

    }
}
