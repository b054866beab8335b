/*
 * Creates and coordinates the tutorial components. Unless JUMPPADS is set or tips are off, Awake
 * builds a child GameObject for each Tutorial value whose completion flag is not yet stored, and
 * adds to it the component named "Tutorial_" plus that value. GameReady and SwipeHappened pass the
 * event to every tutorial in the list. TutorialCompleted clears commentsLocked, may store the
 * flag, removes the tutorial and destroys its object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    private static TutorialManager _instance;
    public List<TutorialBaseClass> tutorials;
    public enum Tutorial
    {
        Jumping,
        Swiping,
        JumpHigher,
        Vehicles,
    }

    public bool commentsLocked = false;
    private string keyPrefix = "Tutorial_";
    GameObject go;

    public static TutorialManager Instance
    {
        get
        {
            // Found lazily with FindObjectOfType, and null when no manager is in the scene.
            if (_instance == null)
                _instance = FindObjectOfType(typeof(TutorialManager)) as TutorialManager;

            return _instance;
        }
    }

    void Awake()
    {
        // The list is created before the early returns, so the hooks still see an empty list when
        // tutorials are disabled.
        tutorials = new List<TutorialBaseClass>();

        if (Persistence.JUMPPADS) return;

        if (!OptionsManager.tipsEnabled) return;

        ActivateTutorials();
    }

    public bool GetCommentsLock()
    {

        return commentsLocked;
    }

    public void SetCommentsLock(bool mode)
    {
        commentsLocked = mode;
    }

    void Update()
    {
    }

    public void SwipeHappened()
    {
        // Swipes are passed on only when there are more than two characters and the shown count is
        // below Tutorial_Swiping.maxSwipeShown, which stays 0 until a Tutorial_Swiping has run
        // Awake.
        if (CharacterClassData.Instance.totalCharacters > 2)
            if (OptionsManager.swipeTutorialShown < Tutorial_Swiping.maxSwipeShown)
                for (int a = 0; a < tutorials.Count; a++)
                {
                    tutorials[a].Swiped();
                }
    }

    public void GameReady()
    {
        if (tutorials.Count == 0)
        {
            return;
        }
        for (int a = 0; a < tutorials.Count; a++)
        {
            tutorials[a].GameReady();
        }
    }

    public void TutorialCompleted(Tutorial whichTutorial, TutorialBaseClass tut)
    {
        TutorialCompleted(whichTutorial, tut, true);
    }

    public void TutorialCompleted(Tutorial whichTutorial, TutorialBaseClass tut, bool writePrefs)
    {
        SetCommentsLock(false);

        // The pref key is the bare enum name, such as "Jumping", without keyPrefix;
        // SetNextTutorialScript reads the same key.
        if (writePrefs) PlayerPrefsX.SetBool(whichTutorial.ToString(), true);

        tutorials.Remove(tut);
        Destroy(tut.gameObject);
    }

    void ActivateTutorials()
    {
        int len = System.Enum.GetValues(typeof(Tutorial)).Length;

        for (int w = 0; w < len; w++)
        {
            SetNextTutorialScript(w);
        }
    }

    void SetNextTutorialScript(int which)
    {
        // The int cast works because the enum uses default numbering from 0 to len-1.
        Tutorial tutType = (Tutorial)which;

        if (PlayerPrefsX.GetBool(tutType.ToString(), false))
        {
            return;
        }

        go = new GameObject();
        go.transform.parent = transform;
        go.name = tutType.ToString();

        string tutorialType = keyPrefix + tutType.ToString();
        // For example, Vehicles becomes "Tutorial_Vehicles", so each enum member needs a class
        // with exactly that name.
        go.AddComponent(Type.GetType(tutorialType));

        // Objects that did not get a TutorialBaseClass are destroyed instead of kept.
        if (go.GetComponent<TutorialBaseClass>() != null)
        {
            tutorials.Add(go.GetComponent<TutorialBaseClass>());
        }
        else
        {
            Destroy(go);
        }
    }
}
