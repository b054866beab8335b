/*
 * Drives the game-mode selection menu. Entering shows the menu objects and hides gameGroup,
 * switches Control, screen orientation and camera into mode-select state, then fills the mode
 * texts. Exiting reverses each of these steps. Stepping through modes writes the new Persistence
 * scoreMode, has Control rebuild the game mode and reset scores, then redraws through SetTeamType,
 * which sets the ribbon, the revenge hint, the headline and description texts and the matching
 * mode scene. Description text goes through a token table built in Awake, so Awake must run before
 * ChangeMode.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GUIModeMenuManager : MonoBehaviour
{
    public GameObject modeMenu;
    public GameObject[] gameGroup;
    public TextMeshProUGUI teamModeType;
    public TextMeshPro modeHeadline;
    public TextMeshPro modeHeadlineUnderlay;
    public TextMeshProUGUI descriptionLong;
    [HideInInspector]
    public Color teamColor;
    [HideInInspector]
    public Color versusColor;
    public Image teamRibbon;
    public GameObject descPanel;
    public GameObject revengeHint;
    public DOTweenAnimation sceneRootAni;
    private string white;
    private string highlight;
    public GameObject[] modeScenes;

    public Persistence.ScoreType scoreTypeHelper;




    private static GUIModeMenuManager _instance;

    /// <summary>
    /// Working copy of Persistence.Instance.scoreMode that ModeForward and ModeBackward use while
    /// computing the next mode; the value that counts is the one written back to Persistence.
    /// </summary>
    [HideInInspector]
    public Persistence.ScoreType scoreMode;

    /// <summary>
    /// Looks the component up with FindObjectOfType only while the cache is null; Unity's null
    /// check also treats a destroyed object as null. It returns null when no instance is in the
    /// scene.
    /// </summary>
    public static GUIModeMenuManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(GUIModeMenuManager)) as GUIModeMenuManager;
            }

            return _instance;
        }
    }

    /// <summary>
    /// Maps the tokens #highlight# and #white# to TextMeshPro color tags; Replacer fills it and
    /// ReplaceParameters reads it.
    /// </summary>
    private Dictionary<string, string> parameters;
    /// <summary>
    /// Public route to the private ExitGameModeMenu for callers outside this class.
    /// </summary>
    public void ResetModeManager()
    {
        ExitGameModeMenu();
    }


    private void Awake()
    {
        // The token table is built first because ChangeMode calls ReplaceParameters, which
        // iterates parameters.
        Replacer();
        teamColor = ColorPalette.Instance.colorPalette[(int)ColorPalette.Gamecolor.teal];
        versusColor = ColorPalette.Instance.colorPalette[(int)ColorPalette.Gamecolor.blue];
    }
    public void EnterGameModeMenu()
    {
        GameCharacterSelectionManager.Instance.DisableCharacterSelectionMode();
        sceneRootAni.gameObject.SetActive(true);
        Control.Instance.SetModeSelection(true);
        ScreenOrientationManager.Instance.ModeSelect(true);
        SetGameGroup(false);
        modeHeadline.gameObject.SetActive(true);
        modeHeadlineUnderlay.gameObject.SetActive(true);
        modeMenu.SetActive(true);
        // GameCamera may be absent here, and in SetTeamType below.
        if (GameCamera.Instance != null)
        {
            GameCamera.Instance.SetCameraType(GameCamera.CameraType.modeSelect);
        }
        SetTeamType();
        // The broadcast runs last, so receivers such as the player-count buttons see the mode
        // already applied; DontRequireReceiver keeps objects without OnEnterMenu from raising an
        // error.
        modeMenu.BroadcastMessage("OnEnterMenu", SendMessageOptions.DontRequireReceiver);
    }
    private void ExitGameModeMenu()
    {
        Control.Instance.SetModeSelection(false);
        ScreenOrientationManager.Instance.ModeSelect(false);
        SetGameGroup(true);
        modeMenu.SetActive(false);
        // Headline texts are emptied on exit; ChangeMode refills them on the next entry.
        modeHeadline.text = string.Empty;
        modeHeadlineUnderlay.text = string.Empty;
        sceneRootAni.gameObject.SetActive(false);
        modeHeadline.gameObject.SetActive(false);
        modeHeadlineUnderlay.gameObject.SetActive(false);
        if (GameCamera.Instance != null)
        {
            GameCamera.Instance.SetCameraType(GameCamera.CameraType.vanilla);
        }
    }
    private void SetTeamType()
    {
        if (GameCamera.Instance != null)
        {
            GameCamera.Instance.RandomShowOffset();
        }
        // Team modes get the teal ribbon and the team label; every other mode gets the blue ribbon
        // and the versus label.
        if (Control.Instance.gameMode.teamMode)
        {
            teamRibbon.color = teamColor;
            teamModeType.text = TranslationManager.GetUITranslation("gameMode_teamVersus");
        }
        else
        {
            teamRibbon.color = versusColor;
            teamModeType.text = TranslationManager.GetUITranslation("gameMode_versus");
        }
        // The hint is shown and its tween replayed unless the mode sets noRevengeHint.
        if (!Control.Instance.gameMode.noRevengeHint)
        {
            revengeHint.SetActive(true);
            revengeHint.GetComponent<DOTweenAnimation>().DORestart(false);

        }
        else
        {
            revengeHint.SetActive(false);
        }
        ChangeMode();
        SetScene();
        sceneRootAni.DORestart(false);
    }
    private void SetScene()
    {
        // Walks one index per ScoreType value and leaves on only the scene whose index equals the
        // current scoreMode. For example, scoreMode 2 turns on modeScenes[2] and turns all the
        // others off. modeScenes needs at least as many entries as ScoreType has values.
        int length = System.Enum.GetValues(typeof(Persistence.ScoreType)).Length;
        for (int i = 0; i < length; i++)
        {
            modeScenes[i].SetActive(false);
            if ((int)Persistence.Instance.scoreMode == i)
            {
                modeScenes[i].SetActive(true);
            }
        }
    }
    private void SetGameGroup(bool which)
    {
        foreach (GameObject g in gameGroup)
        {
            g.SetActive(which);
        }
    }
    public void ChangeMode()
    {
        // The headline is the translated mode headline, a rich-text break and size change, then
        // the description in white. The underlay receives the same string so the two layers match.
        modeHeadline.text = TranslationManager.GetUITranslation(Control.Instance.gameMode.modeHeadline) + "<br><size=2><br><size=7><color=white>" + Control.Instance.gameMode.modeDescription;

        modeHeadline.GetComponent<DOTweenAnimation>().DORestart(false);
        modeHeadlineUnderlay.text = modeHeadline.text;
        modeHeadlineUnderlay.GetComponent<DOTweenAnimation>().DORestart(false);


        // The long description passes through ReplaceParameters so #highlight# and #white# become
        // color tags.
        descriptionLong.text = ReplaceParameters(Control.Instance.gameMode.modeDescriptionLong);
        descPanel.GetComponent<DOTweenAnimation>().DORestart(false);


        // GUIMode receives the untranslated headline, with " TEAMS" appended in a second color
        // when teamMode is set.
        string postfix = string.Empty;
        if (Control.Instance.gameMode.teamMode)
        {
            postfix = " TEAMS";
        }
        if (GUIMode.Instance != null)
        {
            GUIMode.Instance.ShowMessage("<color=white>" + Control.Instance.gameMode.modeHeadline + "<color=#F9304FFF>" + postfix, 999f);
        }
    }

    public void ChangePlayers(int number)
    {
        // Stores the count in Control and in Persistence, then respawns players and refreshes mode
        // settings so they follow the new count.
        Control.PLAYERS = number;
        Persistence.LASTELECTEDPLAYERNUMBER = Control.PLAYERS;
        Control.Instance.gameMode.RespawnPlayers();
        Control.Instance.gameMode.RefreshModeSettings();
    }

    private void Update()
    {
        // Pressing Y rebuilds the texts for the current mode without changing the mode.
        if (Input.GetKeyDown(KeyCode.Y))
        {
            ChangeMode();
        }
    }

    /// <summary>
    /// Advances one ScoreType and wraps: with N values, stepping past N-1 gives N, which is reset
    /// to highscoreRun. Control then rebuilds the game mode and resets scores before SetTeamType
    /// redraws.
    /// </summary>
    public void ModeForward()
    {
        scoreMode = Persistence.Instance.scoreMode;
        scoreMode = scoreMode + 1;
        int length = System.Enum.GetValues(typeof(Persistence.ScoreType)).Length;
        if ((int)scoreMode >= length)
        {
            scoreMode = Persistence.ScoreType.highscoreRun;
        }
        Persistence.Instance.scoreMode = scoreMode;
        Control.Instance.SetGameMode();
        Control.Instance.ResetScores();
        SetTeamType();
    }

    /// <summary>
    /// Steps back one value, and -1 wraps to count minus one; with 5 values, 0 becomes 4. Both step
    /// methods treat ScoreType as running 0 through count-1.
    /// </summary>
    public void ModeBackward()
    {
        scoreMode = Persistence.Instance.scoreMode;
        scoreMode = scoreMode - 1;
        int length = System.Enum.GetValues(typeof(Persistence.ScoreType)).Length - 1;
        if ((int)scoreMode < 0)
        {
            scoreMode = (Persistence.ScoreType)length;
        }
        Persistence.Instance.scoreMode = scoreMode;
        Control.Instance.SetGameMode();
        Control.Instance.ResetScores();
        SetTeamType();
    }
    private void Replacer()
    {
        highlight = "<color=#EB00FFFF>";
        white = "<color=#FFFFFF>";
        parameters = new Dictionary<string, string>();
        parameters.Add("#highlight#", highlight);
        parameters.Add("#white#", white);
    }
    public string ReplaceParameters(string text)
    {
        foreach (var entry in parameters)
        {
            // Each token found is replaced everywhere it occurs; text without tokens comes back
            // unchanged.
            if (text.Contains(entry.Key))
            {
                text = text.Replace(entry.Key, entry.Value);
            }
        }
        return text;
    }
}
