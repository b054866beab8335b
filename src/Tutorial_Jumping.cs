/*
 * Runs the first-time onboarding as a state machine that Update advances. In hide mode it waits
 * for the start screen, hides Permanent and STARTSCREEN_GROUP, and starts FestivalWait.
 * FestivalWait shows timed lines for the center player and the next player index, and registers
 * land and jump callbacks on InGameBubbleManager by method name. Once both players have landed,
 * CanYouJumpHigh spawns tutorial coins and switches to waitCollectCoins, where Update polls the
 * coin controller. Collecting two coins arms TwoCoinsCollected, which ends by restoring the hidden
 * objects and reporting completion. Delays go through MyDelayMethod, which shares the started
 * field with SkipBubble.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tutorial_Jumping : TutorialBaseClass
{
	private State mode;
	private List<GameObject> hideList;
	private bool activated;
	private GameObject coins;
	private int coinJumps;
    Coroutine currentCo;
    private bool skip;
    TutorialCoinController tutCoinController;
    string myLine;
    bool oneCoinHit;

    float until;
    /// <summary>
    /// Start time of the current MyDelayMethod wait, read on every frame of that wait.
    /// </summary>
    float started;


    /// <summary>
    /// Index 0 records that the center player has landed, index 1 the next player.
    /// </summary>
    bool[] jumpArray = new bool[2];
    /// <summary>
    /// Overwritten with translated lines in CountCoinJumps before it is read.
    /// </summary>
    private string[] jumpHigherLines = new string[] { "x" , "xx" , "xxx"};

    bool[] coinJumpsArray = new bool[2];

    void Awake()
	{
        myType = TutorialManager.Tutorial.Jumping;
        mode = State.hide;
		// Comments stay locked until TutorialCompleted unlocks them.
		TutorialManager.Instance.SetCommentsLock (true);
        AnalyticsManager.Instance.StartOnboarding();
    }

	void Update()
	{
		DoTutorial ();
	}

	void DoTutorial()
	{
		switch (mode)
		{
			case State.hide:
				DoHide ();
				break;

			case State.waitCollectCoins:
				CheckCoinsCollected ();
				break;


		}
	}


    public void SkipBubble()
    {
        // The wait ends once unscaled time passes started plus the delay, so zero ends it almost
        // at once: after 10 s of play, a 3.5 s wait finishes on its next check.
        started = 0;
    }


    IEnumerator FestivalWait()
    {
        InGameBubbleManager.Instance.SetCallBack(InGameBubbleManager.ActionType.skip, gameObject, "SkipBubble", -1);
        // Yielding a started coroutine suspends this one until it finishes; currentCo keeps its
        // handle.
        yield return currentCo = StartCoroutine("MyDelayMethod", 0.75f);

        myLine = TranslationManager.GetRandomUITranslation("tutorial_onBoarding_startA");
        InGameBubbleManager.Instance.ShowPlayerSpecificText(CreatePlayers.Instance.GetCenterPlayer(),
            myLine);

        yield return currentCo = StartCoroutine("MyDelayMethod", 3.5f);
        InGameBubbleManager.Instance.SetCallBack(InGameBubbleManager.ActionType.land, gameObject, "JumpSuccessA", CreatePlayers.Instance.GetCenterPlayer());
        InGameBubbleManager.Instance.SetCallBack(InGameBubbleManager.ActionType.land, gameObject, "JumpSuccessB", CreatePlayers.Instance.GetCenterPlayer() + 1);

        myLine = TranslationManager.GetRandomUITranslation("tutorial_onBoarding_startB");
        InGameBubbleManager.Instance.ShowPlayerSpecificText(CreatePlayers.Instance.GetCenterPlayer() + 1,
            myLine);
        yield return currentCo = StartCoroutine("MyDelayMethod", 3f);


        myLine = TranslationManager.GetRandomUITranslation("tutorial_onBoarding_startC");
        InGameBubbleManager.Instance.ShowPlayerSpecificText(CreatePlayers.Instance.GetCenterPlayer(),
            myLine);

        // Clearing drops every callback, including skip, which is why all of them are registered
        // again below.
        InGameBubbleManager.Instance.ClearCallback();
        InGameBubbleManager.Instance.SetCallBack(InGameBubbleManager.ActionType.land, gameObject, "JumpSuccessA", CreatePlayers.Instance.GetCenterPlayer());
        InGameBubbleManager.Instance.SetCallBack(InGameBubbleManager.ActionType.land, gameObject, "JumpSuccessB", CreatePlayers.Instance.GetCenterPlayer()+1);


        InGameBubbleManager.Instance.SetCallBack(InGameBubbleManager.ActionType.jump, gameObject, "JumpHurrahA", CreatePlayers.Instance.GetCenterPlayer());
        InGameBubbleManager.Instance.SetCallBack(InGameBubbleManager.ActionType.jump, gameObject, "JumpHurrahB", CreatePlayers.Instance.GetCenterPlayer()+1);

        InGameBubbleManager.Instance.SetCallBack(InGameBubbleManager.ActionType.skip, gameObject, "SkipBubble", -1);
    }

    public void JumpHurrahA()
    {
        myLine = TranslationManager.GetRandomUITranslation("tutorial_onBoarding_feedbackA");
        InGameBubbleManager.Instance.ShowPlayerSpecificText(CreatePlayers.Instance.GetCenterPlayer(),
            myLine);
    }


    public void JumpHurrahB()
    {
        myLine = TranslationManager.GetRandomUITranslation("tutorial_onBoarding_feedbackB");
        InGameBubbleManager.Instance.ShowPlayerSpecificText(CreatePlayers.Instance.GetCenterPlayer()+1,
            myLine);
    }



    public void JumpSuccessA()
    {
        // Only the first of the two players to land prompts the other: if the center player lands
        // first, startD appears over the next player, and that player's later landing shows no
        // startE.
        if(jumpArray[1]==false)
        {
            myLine = TranslationManager.GetRandomUITranslation("tutorial_onBoarding_startD");
                InGameBubbleManager.Instance.ShowPlayerSpecificText(CreatePlayers.Instance.GetCenterPlayer()+1,
                myLine);
        }
        jumpArray[0] = true;
        CheckJumpDone();
    }

    public void JumpSuccessB()
    {
        if (jumpArray[0] == false)
        {
            myLine = TranslationManager.GetRandomUITranslation("tutorial_onBoarding_startE");
            InGameBubbleManager.Instance.ShowPlayerSpecificText(CreatePlayers.Instance.GetCenterPlayer(),
                myLine);
        }
        jumpArray[1] = true;
        CheckJumpDone();
    }

    void CheckJumpDone()
    {
        // CanYouJumpHigh runs up to its first yield inside StartCoroutine, so its ClearCallback
        // removes the land callbacks before another landing can come back here.
        if (jumpArray[0] == true && jumpArray[1] == true)
        {
            // This stops FestivalWait and any pending delay, so no earlier line appears after the
            // coins stage starts.
            StopAllCoroutines();
            StopCoroutine("CanYouJumpHigh");
            StartCoroutine("CanYouJumpHigh");

            AnalyticsManager.Instance.MidOnboarding();
        }
    }

    IEnumerator CanYouJumpHigh()
    {
        InGameBubbleManager.Instance.ClearCallback();
        InGameBubbleManager.Instance.SetCallBack(InGameBubbleManager.ActionType.skip, gameObject, "SkipBubble", -1);

        // DoTutorial has no case for showCoins, so Update is idle during the spawn delay.
        mode = State.showCoins;

        myLine = TranslationManager.GetRandomUITranslation("tutorial_onBoarding_coinsA");
        InGameBubbleManager.Instance.ShowPlayerSpecificText(CreatePlayers.Instance.GetCenterPlayer(),
            myLine);

        InGameBubbleManager.Instance.HideAfter(4f);

        yield return currentCo = StartCoroutine("MyDelayMethod", 1.5f);
        // The coins appear at the position and rotation of the CreatePlayers object; the
        // controller on the coin root counts the hits.
        coins = Instantiate(MaterialProvider.Instance.tutorialCoins,
            CreatePlayers.Instance.gameObject.transform.position,
(CreatePlayers.Instance.gameObject.transform.rotation)) as GameObject;

        tutCoinController = coins.GetComponent<TutorialCoinController>();

        myLine = TranslationManager.GetRandomUITranslation("tutorial_onBoarding_startX");
        InGameBubbleManager.Instance.ShowPlayerSpecificText(CreatePlayers.Instance.GetCenterPlayer(),
            myLine);


        InGameBubbleManager.Instance.ClearCallback();
        InGameBubbleManager.Instance.SetCallBack(InGameBubbleManager.ActionType.skip, gameObject, "SkipBubble", -1);
        InGameBubbleManager.Instance.SetCallBack(InGameBubbleManager.ActionType.land, gameObject, "CountCoinJumps", CreatePlayers.Instance.GetCenterPlayer());
        InGameBubbleManager.Instance.SetCallBack(InGameBubbleManager.ActionType.land, gameObject, "CountCoinJumps", CreatePlayers.Instance.GetCenterPlayer() + 1);
        // Set last so that CheckCoinsCollected only runs once tutCoinController is assigned.
        mode = State.waitCollectCoins;
    }

    void CheckCoinsCollected()
	{
        if (tutCoinController.coinsHit == 1 && oneCoinHit==false)
        {
            // oneCoinHit keeps the first-coin feedback to a single showing, and coinJumps is reset
            // so the jump-higher nag counts again from zero.
            oneCoinHit = true;
            coinJumps = 0;
            InGameBubbleManager.Instance.ClearTimer();
            myLine = TranslationManager.GetRandomUITranslation("tutorial_onBoarding_coinsFeedbackA");
            InGameBubbleManager.Instance.ShowPlayerSpecificText(CreatePlayers.Instance.GetCenterPlayer(),
            myLine);
        }
        else if (tutCoinController.coinsHit == 2)
        {
            InGameBubbleManager.Instance.ClearTimer();
            InGameBubbleManager.Instance.SetClickHide(false);
            // The end state stops the polling because DoTutorial has no case for it. The new land
            // callbacks are added on top of the CountCoinJumps ones, so the next landing by either
            // player finishes the tutorial.
            mode = State.end;

            InGameBubbleManager.Instance.SetCallBack(InGameBubbleManager.ActionType.land, gameObject, "TwoCoinsCollected", CreatePlayers.Instance.GetCenterPlayer());
            InGameBubbleManager.Instance.SetCallBack(InGameBubbleManager.ActionType.land, gameObject, "TwoCoinsCollected", CreatePlayers.Instance.GetCenterPlayer()+1);


        }
	}

    public void TwoCoinsCollected()
    {
        // Both players' land callbacks lead here, and the done check lets only the first of them
        // through.
        if (mode != State.done)
        {
            mode = State.done;
            coinJumps = 0;
            InGameBubbleManager.Instance.ClearTimer();
            InGameBubbleManager.Instance.ClearCallback();
            InGameBubbleManager.Instance.SetClickHide(false);
            StopAllCoroutines();

            myLine = TranslationManager.GetRandomUITranslation("tutorial_onBoarding_successA");
            InGameBubbleManager.Instance.ShowPlayerSpecificText(CreatePlayers.Instance.GetCenterPlayer(),
            myLine);

            StartCoroutine("StartScreenShowWait");
        }
    }


    IEnumerator StartScreenShowWait()
    {
        yield return currentCo = StartCoroutine("MyDelayMethod", 1f);


        myLine = TranslationManager.GetRandomUITranslation("tutorial_onBoarding_successB");
        InGameBubbleManager.Instance.ShowPlayerSpecificText(CreatePlayers.Instance.GetCenterPlayer() + 1,
        myLine);
        InGameBubbleManager.Instance.HideAfter(1.5f);

        yield return currentCo = StartCoroutine("MyDelayMethod", 0.5f);

        InGameBubbleManager.Instance.ClearCallback();
        InGameBubbleManager.Instance.SetCallBack(InGameBubbleManager.ActionType.skip, gameObject, "SkipBubble", -1);
        ShowLogoAndStart();

    }

    public void CountCoinJumps()
    {
        coinJumps++;
        // Every third landing while coins are awaited shows one of three random lines from the
        // center player offset by GRND.Range(0, 2); landings one and two show nothing, and the
        // third shows a line and resets the count.
        if (coinJumps >= 3)
        {
            jumpHigherLines = new string[3];
            jumpHigherLines[0] = TranslationManager.GetRandomUITranslation("tutorial_onBoarding_coins_higherA");
            jumpHigherLines[1] = TranslationManager.GetRandomUITranslation("tutorial_onBoarding_coins_higherB");
            jumpHigherLines[2] = TranslationManager.GetRandomUITranslation("tutorial_onBoarding_coins_higherC");
            InGameBubbleManager.Instance.ShowPlayerSpecificText(CreatePlayers.Instance.GetCenterPlayer()+ GRND.Range(0,2), jumpHigherLines[GRND.Range(0, jumpHigherLines.Length)]);
            coinJumps = 0;
        }
    }

    public void ShowLogoAndStart()
    {
        GUIGame.Instance.logoRoot.BroadcastMessage("DORestart", false, SendMessageOptions.DontRequireReceiver);

        // Destroy only takes effect at the end of the frame, so TutorialDone and the analytics
        // call still run after CleanUp.
        CleanUp ();
        TutorialDone();
        AnalyticsManager.Instance.EndOnboarding();

    }

    public void CleanUp()
	{
		// Turns the hidden start screen objects back on before this component goes away.
		SetHidelist (true);
		Destroy (this);
	}

	void DoHide()
	{
        if (Control.Instance == null)
        {
            return;
        }

        if (Control.Instance.mode == Control.State.startscreen) 
		{
			// The list is rebuilt on every start screen frame until both objects are found, and
			// DoHide tries again next frame if either is missing.
			hideList = new List<GameObject> ();

            if (GameObject.Find("Permanent") == null)
            {
                return;
            }

            if (GameObject.Find("STARTSCREEN_GROUP") == null)
            {
                return;
            }

			hideList.Add (GameObject.Find ("Permanent"));
			hideList.Add (GameObject.Find ("STARTSCREEN_GROUP"));

			SetHidelist (false);
			// The mode changes before the coroutine starts so the next Update does not hide again
			// or start FestivalWait a second time; festival has no case in DoTutorial.
			mode = State.festival;
            StartCoroutine("FestivalWait");
        }
	}

	void SetHidelist(bool active)
	{
		foreach(GameObject g in hideList)
		{
			g.SetActive (active);
		}
	}

    IEnumerator MyDelayMethod(float delay)
    {
        started = Time.unscaledTime;
        until = delay;
        // Unscaled time lets the wait run while timeScale is 0, and reading the field started
        // instead of a local lets SkipBubble end the wait early.
        yield return new WaitUntil(() => Time.unscaledTime > started + delay);
    }

    public enum State
    {
        hide,
        festival,
        showCoins,
        waitCollectCoins,
        show,
        end,
        done
    }
}
