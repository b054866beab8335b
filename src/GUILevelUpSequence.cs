/*
 * Plays the end-of-run XP sequence. RunOver sets it up with the gained XP, the previous XP and the
 * level. FixedUpdate then counts the gained XP into the gauge point by point, raising the level
 * each time a requirement is met. Meanwhile a chain of type animations lists each XP source and
 * then the completed missions; each animation's end calls AniDone to start the next. When both the
 * gauge and the list are done, EndCountXP either closes or slides the panel away after a level-up.
 * LevelUpDone restores the navigation bar and shows the teaser container.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

public class GUILevelUpSequence : MonoBehaviour
{
    public GameObject bottomNavBar;
    public GameObject levelUpPanel;
    private NewUpdateTimer updater;

    public GameObject typeAni;
    public GameObject missionAttachAni;
    public GameObject levelUpArrow;

    public GameObject skipButton;

    public TextMeshProUGUI tm;
    public RectTransform gaugeBar;   
    public TextMeshProUGUI numbers;

    public TextMeshProUGUI typeCurrent;
    public TextMeshProUGUI typeNext;

    private int missionCount = -1;

    public GameObject xpUpPanel;

    private int countUp = 0;

    private bool runOver = false;

    private float gaugeTimeCounter = 0.0f;

    private int xpPointsUp = 0;
    private int xpPointsUpTotal = 0;

    private int increment = 1;

    private bool hasLeveledUp = false;
    private bool skipCount = false;

    public bool gaugeDone = false;
    public bool pointsSequenceDone = false;

    // set xp peaker in with constant speed
    private Tween tween;
    private Vector3 startScale;
    private Vector3 panelStart;

    private static GUILevelUpSequence _instance;

    #region Properties
    public static GUILevelUpSequence Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(GUILevelUpSequence)) as GUILevelUpSequence;
            }
            return _instance;
        }
    }
    #endregion Properties

    private void Awake()
    {
        xpUpPanel.SetActive(false);
        
        // Keeps the gauge's height; XPGauge changes only the width.
        rectSize = gaugeBar.sizeDelta;
        updater = GetComponent<NewUpdateTimer>();
        bottomNavBar.SetActive(false);
        levelUpPanel.SetActive(false);
        runOver = false;
        // Rest scale and position, reused to reset the next-level pop and the panel slide.
        startScale = typeNext.transform.localScale;
        panelStart = levelUpPanel.transform.localPosition;
    }

    /// <summary>
    /// Runs the same reset as enabling the object, for a new game while it is already active.
    /// </summary>
    public void StartGame()
    {
        OnEnable();
    }

    private void OnEnable()
    {
        levelUpArrow.SetActive(false);

        gaugeDone = false;
        pointsSequenceDone = false;

        missionCount = -1;
        runOver = false;

        bottomNavBar.SetActive(true);
    }

    /// <summary>
    /// Counting runs only while a sequence is active; jump pads mode or the option that hides the
    /// sequence stops it here.
    /// </summary>
    private void FixedUpdate()
    {
        if (Persistence.JUMPPADS)
        {
            return;
        }

        if (OptionsManager.showXPSequence == false)
        {
            return;
        }

        if (runOver == false)
        {
            return;
        }

        
        // Needs both halves, the gauge count and the animation list; countersDone makes this fire
        // once.
        if (gaugeDone && pointsSequenceDone && !countersDone)
        {
            EndCountXP();
        }

        XPGauge();

        // not paused
        if (!levelUpPause)
        {
            // Once the accumulated time reaches countWait scaled by the time scale, one point is
            // counted and the remainder is carried over; at most one point is counted per call,
            // however small countWait is.
            gaugeTimeCounter += Time.deltaTime;
            if (gaugeTimeCounter >= countWait * Time.timeScale)
            {
                gaugeTimeCounter = gaugeTimeCounter - (countWait * Time.timeScale);
                // Stops at exactly xpUp: with xpUp 10 and increment 1, ten points are counted, and
                // the eleventh tick marks the gauge done.
                if (xpPointsUp + increment <= xpUp)
                {
                    xpPointsUp += increment;
                    xpPointsUpTotal += increment;
                    LevelUpCheck();
                }
                else
                {
                    gaugeDone = true;
                }
            }
        }
    }

    private bool levelUpPause;
    private float countWait;
    private bool countersDone;

    

    /// <summary>
    /// xpPointsUpTotal is the XP inside the current level. When it reaches the requirement, the
    /// excess carries over: with a requirement of 100 and a total of 103, the level rises by one
    /// and the total becomes 3. One level per call is enough because the total rises by one point
    /// per call.
    /// </summary>
    private void LevelUpCheck()
    {
        if (XPLevelManager.Instance.GetLevelReq(currentLevel) - xpPointsUpTotal > 0)
        {
            // no level up yet
        }
        else
        {
            xpPointsUpTotal = Mathf.Abs(XPLevelManager.Instance.GetLevelReq(currentLevel) - xpPointsUpTotal);

            // do level up
            currentLevel++;

            // next animation
            if (tween != null)
            {
                tween.Kill();
            }
            typeNext.transform.localScale = startScale;
            // From() makes the next-level number shrink from 3x down to its rest scale;
            // SetUpdate(true) plays it independently of the time scale.
            tween = typeNext.DOScale(3.0f, 0.7f).From().SetEase(Ease.OutElastic).SetUpdate(true);
            levelUpArrow.SetActive(true);

            // show panel
            if (hasLeveledUp == false)
            {
                // Opens the level-up panel only for the first level gained; RunOver resets
                // hasLeveledUp.
                ShowXPLeveledUpPanel();
            }

            // make them sound
            hasLeveledUp = true;
        }
    }

    Vector2 rectSize;
    void XPGauge()
    {
        target = XPLevelManager.Instance.GetLevelReq(currentLevel);
        numbers.text = Mathf.Round(xpPointsUpTotal) + "/" + Mathf.Round(target);
        // Width is remapped from the range 0 to the requirement onto 0 to 215.
        rectSize.x = MathHelp.Remap(xpPointsUpTotal, 0.0f, target, 0.0f, 215.0f);
        gaugeBar.sizeDelta = rectSize;
        typeCurrent.text = currentLevel.ToString();
        typeNext.text = (currentLevel + 1).ToString();
    }

    /// <summary>
    /// Called at the end of each type or mission animation. It moves countUp on and starts the next
    /// animation unless both the gauge and the list are done.
    /// </summary>
    public void AniDone()
    {
        if (runOver == false)
        {
            return;
        }
        countUp++;
        missionAttachAni.SetActive(false);
        typeAni.SetActive(false);

        tm.text = string.Empty;

        if (gaugeDone && pointsSequenceDone)
        {
            return;
        }

        StartTypeAnimation();
    }    

    void StartTypeAnimation()
    {
        // animations stop
        if (skipCount)
        {
            return;
        }

        if (runOver == false)
        {
            return;
        }

        tm.text = string.Empty;

        // countUp -1 plays an empty opening animation. Each XP source up to the point count is
        // shown if its amount is nonzero; zero ones are passed by calling AniDone directly. Past
        // the point count, missions are walked.
        if (countUp < 0)
        {
            typeAni.SetActive(false);
            typeAni.SetActive(true);
            // call restart directly (without delay)
            typeAni.BroadcastMessage("DORestart", false, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            if (countUp < XPLevelManager.Instance.GetPointsLength())
            {
                if (XPLevelManager.Instance.GetPoints(countUp) > 0)
                {
                    tm.text = XPLevelManager.Instance.GetPoints(countUp) + " " + TranslationManager.GetUITranslation(XPLevelManager.Instance.xpTypes[countUp]) + " <color=#FFAE00>" + XPLevelManager.Instance.GetXP(countUp) + " XP";
                    typeAni.SetActive(false);
                    typeAni.SetActive(true);
                    // call restart directly (without delay)
                    typeAni.BroadcastMessage("DORestart", false, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    AniDone();
                }
            }
            else
            {       // missions ani
                CheckMissions();
                if(MissionManager.Instance.CheckForCompletedMissions())
                {
                    // do nothing, animations called when ready
                }
            }
        }
    }

    /// <summary>
    /// missionCount 0 to 3 indexes four missions. A completed one is moved under the attach
    /// animation and played; others are passed over. From 4 on, empty animations play. From 6 the
    /// list counts as done, though empty animations keep cycling until the gauge finishes too.
    /// </summary>
    void CheckMissions()
    {
        missionCount++;
        if (missionCount > 3)
        {
            tm.text = string.Empty;
            typeAni.SetActive(false);
            typeAni.SetActive(true);
            // call restart directly (without delay)
            typeAni.BroadcastMessage("DORestart", false, SendMessageOptions.DontRequireReceiver);
            if (missionCount > 5)
            {
                // animation sequence done
                pointsSequenceDone = true;
            }
        }
        else
        {
            if (MissionManager.Instance.missionList[missionCount].isComplete)
            {
                typeAni.SetActive(false);
                // Reparents the mission panel so it plays with the attach animation, centered on
                // it.
                MissionManager.Instance.missionList[missionCount].panel.panelRoot.parent = missionAttachAni.transform;
                MissionManager.Instance.missionList[missionCount].panel.panelRoot.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
                MissionManager.Instance.missionList[missionCount].panel.panelRoot.gameObject.SetActive(true);
                missionAttachAni.SetActive(false);
                missionAttachAni.SetActive(true);
                missionAttachAni.BroadcastMessage("DORestart", false, SendMessageOptions.DontRequireReceiver);
            }
            else
            {
                // next mission
                AniDone();
            }
        }
    }

    public void RunOver(int _xp, int _xpOld, int _cLevel)
    {
        // Gaining no XP ends the sequence at once, even while one is running.
        if (_xp == 0)
        {
            // instant levelup
            LevelUpDone(true);
            return;
        }
        // Set before the running check, so a repeated call still updates the level that the skip
        // button compares against.
        oldXPLevel = _cLevel;
        skipCount = false;
        countersDone = false;
        if (runOver)
        {
            return;
        }
        hasLeveledUp = false;
        levelUpArrow.SetActive(false);
        levelUpPanel.SetActive(false);
        // Back from where the last level-up slid it.
        levelUpPanel.transform.localPosition = panelStart;

        if (Persistence.JUMPPADS || !OptionsManager.showXPSequence)
        {
            // instant levelup
            LevelUpDone(true);
            return;
        }
        // show skip button
        skipButton.SetActive(true);

        // The gauge resumes from the previous XP inside the level, not from zero.
        xpUp = _xp;
        xpPointsUp = 0;
        xpPointsUpTotal = _xpOld;

        // Arguments map 0 to 100 gained XP onto 0.2 to 0.004 seconds per point, so bigger gains
        // count faster.
        countWait = MathHelp.Remap(xpUp, 0.0f, 100.0f, 0.2f, 0.004f);

        runOver = true;
        currentLevel = _cLevel;
        gaugeTimeCounter = 0.0f;
        missionAttachAni.SetActive(false);
        // -1 makes StartTypeAnimation play the opening animation before the first XP source.
        countUp = -1;
        levelUpPanel.SetActive(true);
        bottomNavBar.SetActive(false);
        StartTypeAnimation();
    }

    private int target;
    private int xpUp;
    private int oldXPLevel;

    /// <summary>
    /// Without a level-up the sequence closes at once; after one, the level-up panel slides down
    /// and closing is left to a later LevelUpDone call.
    /// </summary>
    private void EndCountXP()
    {
        if(countersDone)
        {
            return;
        }
        countersDone = true;
        
        if(!hasLeveledUp)
        {
            LevelUpDone(false);
        }
        else
        {
            Debug.Log("EndCountXP DOPlayBackwards");
            // A running slide is killed first, so only one tween drives the panel.
            if (backTween != null && backTween.IsActive())
            {
                backTween.Kill();
            }
            backTween = levelUpPanel.transform.DOLocalMoveY(-300.0f, 0.3f).SetUpdate(true).SetEase(Ease.InSine);
        }
    }

    private int currentLevel;
    private Tween backTween;


    // skip, change the level here
    public void SkipButtonPressed()
    {
        skipCount = true;
        skipButton.SetActive(false);

        // Compares the level given to RunOver with the manager's current level to tell whether
        // this run raised it.
        if(oldXPLevel != XPLevelManager.XPLevel)
        {
            // has level increase, hide animations
            if (xpUpPanel.activeSelf)
            {
                // already done
                LevelUpDone(false);
            }
            else
            {
                ShowXPLeveledUpPanel();
            }
        }
        else
        {
            // just turn off
            LevelUpDone(false);
        }
    }

    /// <summary>
    /// Returns early when the panel is already shown, so the weather changes once per showing.
    /// </summary>
    private void ShowXPLeveledUpPanel()
    {
        if(xpUpPanel.activeSelf)
        {
            return;
        }
        typeAni.SetActive(false);
        missionAttachAni.SetActive(false);
        xpUpPanel.SetActive(true);
        Debug.Log("ShowXPLeveledUpPanel");
        EnvironmentManager.Instance.ChangeWeatherTo(EnvironmentManager.Type.xpUP);
    }

    public void LevelUpDone()
    {
        LevelUpDone(false);
    }

    /// <summary>
    /// Without force, this does nothing unless a sequence is running; RunOver forces it for instant
    /// endings where none started. It finishes by showing the teaser container with the waves
    /// beaten and the previous highscore.
    /// </summary>
    public void LevelUpDone(bool force)
    {
        if (!runOver && !force)
        {
            return;
        }
        xpUpPanel.SetActive(false);
        levelUpPanel.SetActive(false);

        bottomNavBar.SetActive(true);
        bottomNavBar.SendMessage("DORestart", false, SendMessageOptions.DontRequireReceiver);

        missionAttachAni.SetActive(false);
        typeAni.SetActive(false);
        runOver = false;

        TeaserContainer.Instance.Show(Control.Instance.wavesBeaten, Control.Instance.oldHighscore);
    }
}
