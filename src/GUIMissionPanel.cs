/*
 * Switches the mission display among three modes by toggling the ribbon and the in-game menu
 * button and telling MissionManager which missions to show. The pause mode shows all of them with
 * the ribbon, the game mode shows the first with the menu button, and HideAll shows none.
 */
using DG.Tweening;
using UnityEngine;

public class GUIMissionPanel : MonoBehaviour
{
    public GameObject menuButton;
    public GameObject ribbon;
    public DOTweenAnimation panelAniRoot;

    private static GUIMissionPanel _instance;     // for instance pattern

    #region Properties
    public static GUIMissionPanel Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(GUIMissionPanel)) as GUIMissionPanel;
            }
            return _instance;
        }
    }
    #endregion Properties

    public void SetPausePanel(RectTransform rectTrans)
    {
        ribbon.SetActive(true);
        menuButton.SetActive(false);
        
        // The given transform's tween, if it has one, replays on every pause.
        if(rectTrans.GetComponent<DOTweenAnimation>() != null)
        {
            rectTrans.GetComponent<DOTweenAnimation>().DORestart(false);
        }

        MissionManager.Instance.SetMissionElements(MissionManager.PanelMode.all);
    }

    public void SetGamePanel(RectTransform rectTrans, bool gameStart)
    {
        ribbon.SetActive(false);
        menuButton.SetActive(true);

        // In game mode the tween replays only when a game starts, not on resuming from pause.
        if (gameStart && rectTrans.GetComponent<DOTweenAnimation>() != null)
        {
            rectTrans.GetComponent<DOTweenAnimation>().DORestart(false);
        }

        MissionManager.Instance.SetMissionElements(MissionManager.PanelMode.first);
    }

    public void HideAll()
    {
        MissionManager.Instance.SetMissionElements(MissionManager.PanelMode.none);
        ribbon.SetActive(false);
        menuButton.SetActive(false);
    }

}
