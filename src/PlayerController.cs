/*
 * Reads one player's input each frame and turns it into jumps, swipes or character picks. Update
 * picks the routine for the current Control mode, and Controls calls InputCheck, which reads the
 * touch state or a joystick axis and calls DoPress or DoRelease. These move touchMode from
 * released to touchStarted. From there a long enough hold sends DoJump, and a vertical drag enters
 * swiping, which repeats DoSwipe while held. The collision callbacks keep onGround up to date,
 * which decides between a ground jump and AirJump and when pressBlock clears. Init must run first,
 * since the collision handlers ignore contacts until it sets initialised.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public enum TouchMode
    {
    released = 0,
    touchStarted = 1,
    swiping = 2,
    jumping = 3,
    swipeScroll = 4
    }

    /// <summary>
    /// Labels shown under the player on non-touch devices, indexed by myPlayerNum, so the player
    /// number must be 0 to 7 there.
    /// </summary>
    private string[] defaultControllerKeys = new string[8] { "1", "S", "B", "4", "G", "M", "8", "L" };

    public int myPlayerNum;
    string myKeycode;
    string mySpecialKeycode;
    string myStartCode;
    string mySelectCode;

    GameObject go;

    public bool dead;

    float myPitch;

    TextMesh tm;

    public bool onGround;

    float swipeY;



    public List<Vector2> jumpTimes = new List<Vector2>();

    public GameObject skill;

    bool initialised;

    public TouchMode touchMode;



    /// <summary>
    /// The axis value that counts as a press: 1 normally, 0 when CHEATER.INVERTED flips the
    /// meaning.
    /// </summary>
    int keycodeTransfer;

    bool keyCodeBool;

    int fixCount = 0;

    bool firstTime;

    float doublePressTimer;
    float lastDoublePress;

    GuiTouchspotFeedback myTouchSpot;


    bool beingRevived;
    /// <summary>
    /// Grows in FixedUpdate from zero; DoJump changes avatars on the start screen only once this
    /// passes 1, so early presses just after spawning are ignored.
    /// </summary>
    float safetyWait;



    public bool canSwipe = true;

    public PlayerTouchRaycastArea newZone;

    PlayerIdentifier myPlayerIdentifier;

    public bool isReplayGhost;

    /// <summary>
    /// Each entry is one replay jump: x is the wave time the jump starts, y the wave time at which
    /// the next entry is loaded.
    /// </summary>
    public List<Vector2> ghostTimes = new List<Vector2>();

    // Starts before the first segment: the first step of a replay loads ghostTimes[0].
    Vector2 nextReplayJumpSegment = new Vector2(1000000000f, -1f);

    public GameObject selectType;


	/// <summary>
	/// How long the current press has been held, added in DoPress and reset to 0 by every
	/// DoRelease.
	/// </summary>
	[HideInInspector]
	public float dragDetectionCounter;
	[HideInInspector]
    public float dragDetectionWait;

    [HideInInspector]
    public float gameDragDetectionWait = 0.06f;
    [HideInInspector]
    public float selectDragDetectionWait = 0.05f;

	[HideInInspector]
	public float swipeWaitCounter;
	[HideInInspector]
	public float swipeWaitRepeatCounter;
	/// <summary>
	/// With these defaults a held swipe fires once, again at about 0.3 s, then every 0.15 s (0.45,
	/// 0.6, ...), because the repeat counter starts already at the frequency.
	/// </summary>
	[HideInInspector]
	public float swipeWaitRepeat = 0.3f;
	[HideInInspector]
	public float swipeWaitRepeatFrequency = 0.15f;

    public bool pressBlock; //blocks jump after smash




    public Transform touchArea;

    /// <summary>
    /// Number of ReviveDone calls needed before the revive ends; ReviveStart sets it and clears
    /// revivePauseCount.
    /// </summary>
    int revivePause;
    int revivePauseCount;

    // Use this for initialization
    public void Init(int plrnum)
    {
        // The select-type marker starts hidden; SelectType shows it again whenever
        // character-select mode is on.
        selectType.SetActive(false);

        myPlayerIdentifier = GetComponent<PlayerIdentifier>();

        dragDetectionWait = selectDragDetectionWait;


        touchMode = TouchMode.released;

        //jump text (underneath player)
        tm = this.transform.Find("Number").gameObject.GetComponent<TextMesh>();


        myPlayerNum = plrnum;

        //tell new zone which player owns it
        newZone.gameObject.tag = myPlayerNum.ToString();

        //spawn skills
        BroadcastMessage("SetMyPlayer", this.gameObject, SendMessageOptions.DontRequireReceiver);

        // Player 0 reads the axis "p1_action", player 1 "p2_action", and so on; the axis must
        // exist in the Input Manager.
        myKeycode = "p" + (myPlayerNum + 1) + "_action";

        // Touch players can swipe, so a press waits to see whether it becomes a drag; controller
        // players cannot, so Controls treats any press as an immediate tap.
        if (Control.TOUCHDEVICE)
        {
            canSwipe = true;
            tm.text = string.Empty;
            HideKeys();
        }
        else
        {
            tm.text = defaultControllerKeys[myPlayerNum];
            canSwipe = false;
        }


        // These values only last until the next FixedUpdate, which resets dragDetectionWait by
        // mode.
        dragDetectionWait = 0.1f;
        gameDragDetectionWait = 0.06f;





        // The touch zone's parent is widened by player count: 1.3 for 8 players, 2.5 for 4, and 7
        // for 2 with the two zones shifted to x = -2 and x = 2; other counts keep the prefab
        // transform.
        if (Control.PLAYERS == 8)
        {
            newZone.transform.parent.transform.localPosition = Vector3.zero;
            newZone.transform.parent.transform.localScale = new Vector3(1.3f, 1f, 1f);
        }
        if (Control.PLAYERS == 4)
        {

            newZone.transform.parent.transform.localPosition = Vector3.zero;
            newZone.transform.parent.transform.localScale = new Vector3(2.5f, 1f, 1f);
        }
        if (Control.PLAYERS == 2)
        {

            if (myPlayerNum == 0)
            {
                newZone.transform.parent.transform.localPosition = new Vector3(-2, 0, 0);
            }
            else
            {
                newZone.transform.parent.transform.localPosition = new Vector3(2, 0, 0);
            }

            newZone.transform.parent.transform.localScale = new Vector3(7f, 1f, 1f);
        }

        if (CHEATER.INVERTED == true)
        {
            // Starting in jumping instead of released means DoPress cannot enter touchStarted
            // until a DoRelease resets the mode.
            touchMode = TouchMode.jumping;
        }


        initialised = true;

    }

    public void ClearPlayerController()

    {
        // Removes only this component; the player GameObject stays.
        Destroy(this);
    }

    public void StartGame()
    {
        SelectType();

        Control.Instance.AddPlayer(myPlayerNum);
        BroadcastMessage("KillOldAvatar", SendMessageOptions.DontRequireReceiver);
    }

    public void MakeGhost(bool asGhost)
    {
        if (asGhost) 
        {
            gameObject.layer = 19;
        }
        else
        {
            gameObject.layer = 8;
        }
    }

    public void ReviveDone()
    {
        // Each call counts one step; the revive ends only when the count reaches revivePause. At
        // wave 20 or later that is the third call: it broadcasts ReviveParticlesDone, restores the
        // normal layer and clears beingRevived.
        if (beingRevived)
        {
            print("beingRevived");
            revivePauseCount++;

            if (revivePauseCount >= revivePause)
            {
                BroadcastMessage("ReviveParticlesDone", SendMessageOptions.DontRequireReceiver);
                revivePauseCount = 0;
                MakeGhost(false);
                beingRevived = false;
            }
        }

    }

    public void ReviveDoneAfter(int wait)
    {
        ReviveDone();
    }

    public void ReviveStart()
    {
        if (Control.wave >= 20)
        {
            revivePause = 3;
        }
        else
        {
            revivePause = 1;
        }

        revivePauseCount = 0;

        beingRevived = true;
        // Ghost layer stays until ReviveDone has been called revivePause times.
        MakeGhost(true);
    }

    void InputCheck()
    {
        //touch version

        if (Control.TOUCHDEVICE)
        {
            // Normally touching means pressed; with CHEATER.INVERTED set, not touching means
            // pressed.
            if (TouchRaycastManager.isTouching[myPlayerNum] != CHEATER.INVERTED)
            {
                DoPress();
            }
            else
            {
                DoRelease();
            }
        }

        //joystick version
        else
        {

            if (CHEATER.INVERTED)
            {
                keycodeTransfer = 0;
            }
            else
            {
                keycodeTransfer = 1;
            }


            // The raw axis must equal keycodeTransfer exactly; any other value counts as a
            // release.
            if (Input.GetAxisRaw(myKeycode) == keycodeTransfer)
            {
                DoPress();
            }
            else
            {
                DoRelease();
            }
        }

    }

    void DoPress()
    {

        if (myTouchSpot != null) { myTouchSpot.Press(); }

        // Under CHEATER.INVERTED the counter never grows, so the tap path in DoRelease, which
        // needs it above 0, never fires.
        if (!CHEATER.INVERTED) { dragDetectionCounter += Time.deltaTime; }


        if (!onGround)
        {
            // A press in the air sets pressBlock, which makes DoJump return at once until a
            // release on the ground clears it.
            pressBlock = true;
        }

        // Only a released mode advances, so holding a press does not restart the touch each frame.
        if (touchMode == TouchMode.released)
        {
            touchMode = TouchMode.touchStarted;
        }



    }

    public void DoJump()
    {
        //block input after smash
        if (pressBlock) { return; }


        // On the ground the jump goes through InGameBubbleManager; in the air only an AirJump
        // message is sent, for any component that handles it.
        if (onGround)
        {
            InGameBubbleManager.Instance.PlayerJump(this);


            //UPdate's the avatars

            if (Control.TOUCHDEVICE == false && Control.Instance.mode == Control.State.startscreen && safetyWait > 1f)
            {
                myPlayerIdentifier.ChangeAvatar("UP");
            }
        }
        else
        {
            SendMessage("AirJump", SendMessageOptions.DontRequireReceiver);
        }
    }

    void DoRelease()
    {
        if (canSwipe)
        {
            // A release counts as a tap when swipes are allowed, the press is not blocked, no
            // swipe happened and the press lasted at least one DoPress frame. This catches taps
            // lifted before dragDetectionWait.
            if (!pressBlock && touchMode != TouchMode.swiping && dragDetectionCounter > 0f)
            {

                if (Persistence.CHARSELECTMODE)
                {
                    GameCharacterSelectionManager.Instance.SelectCharacter(myPlayerNum, myPlayerIdentifier.avt);
                    dragDetectionCounter = 0f;
                    touchMode = TouchMode.released;
                    return;
                }
                else
                {
                    SendMessage("DoJump");
                }
            }
        }



        // pressBlock is cleared only by a release while grounded, so a press made in the air
        // blocks jumping until the player lands and lets go.
        if (onGround) { pressBlock = false; }

        dragDetectionCounter = 0f;

        touchMode = TouchMode.released;

        // Passes the release on to plc when its jumping flag is set.
        if (myPlayerIdentifier != null)
        {
            if (myPlayerIdentifier.plc != null)
            {
                if (myPlayerIdentifier.plc.jumping)
                {
                    myPlayerIdentifier.plc.DoRelease();
                }
            }
        }

        swipeY = 0f;
    }

    void DoSwipe()
    { 
        if (Control.Instance.mode == Control.State.startscreen)
        {

            // On the start screen the vertical swipe direction picks the avatar: negative sends
            // DOWN, zero or positive sends UP.
            if(swipeY != 0f) { swipeY = TouchRaycastManager.swipeDirection[myPlayerNum].y; }

            TutorialManager.Instance.SwipeHappened();

            if (swipeY < 0)
            {
                SendMessage("ChangeAvatar", "DOWN");
            }
            else
            {
                SendMessage("ChangeAvatar", "UP");
            }
        }



        // Sent in every mode, after any avatar change.
        SendMessage("PlayerSwipe");

    }

    Vector2 jumpVal;
    /// <summary>
    /// Starts at -1 so the first step increments to 0 and loads ghostTimes[0].
    /// </summary>
    int replayStepper = -1;
    bool replayJump;
    
    void ReplayGhostControl()
    {

        // Nothing replays while the wave time is negative.
        if (Control.Instance.waveTime < 0f) { return; }

        // Compares the previous frame's wave time with the segment. For entry (2.0, 2.4) the jump
        // fires once on the first frame past 2.0, and replayJump latches it. Past 2.4 the latch
        // clears and the next entry loads. When the list runs out, a start of 1e9 is never
        // reached.
        if (Control.Instance.waveTime - Time.deltaTime >= nextReplayJumpSegment.x)
        {
            if (!replayJump)
            {
                replayJump = true;
                myPlayerIdentifier.plc.DoReplayJump();
            }
        }


        if (Control.Instance.waveTime - Time.deltaTime >= nextReplayJumpSegment.y)
        {
            replayJump = false;

            replayStepper++;

            if (ghostTimes.Count > replayStepper)
            {
                nextReplayJumpSegment = ghostTimes[replayStepper];
            }
            else
            {
                nextReplayJumpSegment = new Vector2(1000000000f, 100000000f);
            }
        }



        if (!replayJump)
        {
            // Runs every frame no replay jump is latched.
            myPlayerIdentifier.plc.ReplayJumpHeight();
        }
        }

    void Controls()
    {

        // Replay ghosts take no live input; Update drives them with ReplayGhostControl instead.
        if (isReplayGhost)
        {
            return;
        }

        InputCheck();

        #region touch version

        if (touchMode == TouchMode.touchStarted)
        {
            //DoTap

            if (dragDetectionCounter >= dragDetectionWait || !canSwipe)
            {

                if (Persistence.CHARSELECTMODE)
                {
                    GameCharacterSelectionManager.Instance.SelectCharacter(myPlayerNum, myPlayerIdentifier.avt);

                    return;
                }
                else
                {
                    SendMessage("DoJump");


                    // Leaving touchStarted under CHEATER.INVERTED keeps this jump from being sent
                    // again on the next frame.
                    if (CHEATER.INVERTED) { touchMode = TouchMode.jumping; }

                    return;
                }
            }


            //Detect Swipe
            if (TouchRaycastManager.justDragged[myPlayerNum])
            {
                // Only drags with a vertical part start a swipe; purely sideways drags leave the
                // touch waiting as a tap.
                if (TouchRaycastManager.swipeDirection[myPlayerNum].y != 0)
                {
                    swipeY = TouchRaycastManager.swipeDirection[myPlayerNum].y;



                    // Primes both counters so the first repeat comes after swipeWaitRepeat and
                    // later ones every swipeWaitRepeatFrequency.
                    swipeWaitCounter = 0f;
                    swipeWaitRepeatCounter = swipeWaitRepeatFrequency;

                    touchMode = TouchMode.swiping;
                    DoSwipe();

                    return;
                }
            }
        }


        if (touchMode == TouchMode.swiping)
        {
            swipeWaitCounter += Time.deltaTime;

            if (swipeWaitCounter > swipeWaitRepeat)
            {
                swipeWaitRepeatCounter += Time.deltaTime;

                if (swipeWaitRepeatCounter >= swipeWaitRepeatFrequency)
                {
                    swipeWaitRepeatCounter = 0f;
                    DoSwipe();
                }
            }

            // While swiping nothing else here runs; only DoRelease returns the mode to released.
            return;
        }

        #endregion
    }

	void SelectType()
	{
        // Changes the marker's active state only when it differs from the wanted one.
        if (Persistence.CHARSELECTMODE)
        {
            if (!selectType.activeSelf)
            {
                selectType.SetActive(true);
            }
        }
        else
        {
            if (selectType.activeSelf)
            {
                selectType.SetActive(false);
            }
        }
	}

    void StartscreenControls()
    {
		SelectType();
        Controls();
    }

    void GameOverControls()
    {
        Controls();
    }

    void GroundCheck()
    {

    }

    void Update()
    {

        // Each mode is checked on its own; in any other mode no input is read.
        if (Control.Instance.mode == Control.State.startscreen) { StartscreenControls(); }
        if (Control.Instance.mode == Control.State.gameover) { GameOverControls(); }

        if (Control.Instance.mode == Control.State.gameplay)
        {
            Controls();

            if (isReplayGhost) { ReplayGhostControl(); }
        }



    }

    private void FixedUpdate()
    {
        safetyWait += Time.deltaTime;

        if (Control.Instance != null)
        {
            if (Control.Instance.mode == Control.State.startscreen)
            {
                // Start screen uses selectDragDetectionWait and every other mode
                // gameDragDetectionWait, so touch timing follows the mode.
                dragDetectionWait = selectDragDetectionWait;
            }
            else
            {
                dragDetectionWait = gameDragDetectionWait;
            }
        }
    }

    public void HideKeys()
    {
        if (transform.FindChild("Number") != null)
        {

            transform.FindChild("Number").gameObject.SetActive(false);
        }
    }

    public void DeletePlayers(int whichPlayer)
    {
        // -1 deletes every controller receiving the message, otherwise only the matching player.
        // The GameObject goes back to the pool last, after the managers have dropped it and the
        // touch area is destroyed.
        if (whichPlayer == -1 || whichPlayer == myPlayerNum)
        {
            BroadcastMessage("DOKill", SendMessageOptions.DontRequireReceiver);
            BroadcastMessage("GameOverDespawn", SendMessageOptions.DontRequireReceiver);
            InGameBubbleManager.Instance.DeletePlayer(this);

            myPlayerIdentifier.DeleteThisPlayer();

            if (GetComponent<SuperTrolling>() != null)
            {
                GetComponent<SuperTrolling>().DeleteThisPlayer();
            }

            Control.Instance.RemovePlayerFromIngameList(myPlayerNum);

            Destroy(touchArea.gameObject);

            Persistence.SafePoolDestroy(gameObject);
        }
    }

    void OnCollisionStay(Collision col)
    {
        if (!initialised) { return; }

        if (dead) { return; }


        // Only ticks where TICKS % 10 equals 1 regain ground from a resting contact, so this can
        // lag up to ten ticks; enter and exit set the flag at once.
        if (Persistence.TICKS % 10 == 1)
        {
            if (col.gameObject.CompareTag("ground"))
            {
                onGround = true;
            }
        }
    }

    void OnCollisionExit(Collision col)
    {
        if (!initialised) { return; }

        // A dead player's onGround is not cleared on exit, but OnCollisionEnter still sets it.
        if (dead) { return; }

        if (col.gameObject.CompareTag("ground"))
        {

            onGround = false;
        }
    }

    void OnCollisionEnter(Collision col)
    {
        if (!initialised) { return; }

        if (col.gameObject.CompareTag("ground"))
        {
            // PlayerLand fires only on the change from airborne to grounded, not on every ground
            // contact.
            if (!onGround && InGameBubbleManager.Instance != null)
            {
                InGameBubbleManager.Instance.PlayerLand(this);
            }

            onGround = true;
        }
    }
}
