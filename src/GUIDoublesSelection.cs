/*
 * Activates the doubles selection GUI at a transition's midpoint. TransitionCallback reacts only
 * to "transitionMidIn". ActivateGui then registers this object as the active GUI, recounts class
 * avatars, has the children run InitCard and sets the time scales to 1. CallTradeIn broadcasts
 * InitTradeIn without DontRequireReceiver, so Unity logs an error if no component answers it.
 */
using System.Collections.Generic;
using UnityEngine;

public class GUIDoublesSelection : MonoBehaviour
{
    private static GUIDoublesSelection _instance;
    private static Dictionary<string, int> fu;

    #region Properties
    public static GUIDoublesSelection Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(GUIDoublesSelection)) as GUIDoublesSelection;
            }
            return _instance;
        }
    }
    #endregion Properties

    public void TransitionCallback(string action)
    {
        switch (action)
        {
            case "transitionMidIn":
                ActivateGui();
                break;
            default:
                break;
        }
    }

    public void CallTradeIn()
    {
        BroadcastMessage("InitTradeIn");
    }    

    // refill
    private void ActivateGui()
    {
        // set the game mode for the later back call
        ScenesManager.activeGUI = gameObject;
        // Recounted before InitCard goes out to the children.
        CharacterClassData.Instance.CountClassAvatars();

        gameObject.BroadcastMessage("InitCard", SendMessageOptions.DontRequireReceiver);

        Persistence.Instance.SetTimeScales(1.0f);
    }
}
