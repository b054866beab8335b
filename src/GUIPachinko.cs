/*
 * Runs the coin-drop minigame screen as a small state machine. Init resets scores and UI and then
 * enters intro or buy, depending on PachinkoController.pachinkoMode. FastForwardIntro leads to
 * dropWait and the drop button. PachinkoDrop starts the drop, and PachinkoDone pays out the
 * multiplier times PachinkoPin.score and plays timed result coroutines. Fast-run mode repeats
 * drops at a raised time scale and logs each run's score instead of paying out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using CodeStage.AntiCheat.ObscuredTypes;

public class GUIPachinko : MonoBehaviour {

	public GameObject[] introVisible;
	public GameObject[] startVisible;
	public GameObject[] gameVisible;
	public GameObject[] doneVisible;
	public GameObject pachinkoMachine;
	public GameObject dropButton;
	public GameObject bothEnd;
	public GameObject bothScoreType;
	public GameObject bothMessageType;
	public GameObject bothSorry;
	public GameObject inDropCoins;
	public GameObject inDropCherry;
	public GameObject multiEnd;
	public GameObject multiScoreType;
	public GameObject multiX;
	public GameObject multiCart;
	public GameObject buyCardsTeaser;
	public GameObject bottomBarShare;
	public GameObject shareMiddle;
	public GameObject GUIMultiplierCart;
	public GameObject scoreType;
	public GameObject endCoins;
	public static int pachinkoCoinsEarned = 0;
	/// <summary>
	/// Init sets this to 1, and only a multiplier finish replaces it with the cart value. The
	/// result screen treats 1 as no multiplier: it shows the sorry panel and the bottom share bar,
	/// and any other value shows the middle share panel.
	/// </summary>
	public ObscuredInt multiplier = 1;
	public ObscuredBool pachinkoCardUnlocked = false;

	/// <summary>
	/// The normal order is intro, dropWait, drop, result. buy takes the place of intro when Init
	/// finds pachinkoMode false.
	/// </summary>
	public enum State{intro, dropWait, drop, result, buy};
	public State pachinkoState;

	public CameraFilterPack_TV_VHS_Rewind ffFX;
	public Material duskSkybox;

	/// <summary>
	/// PachinkoDrop sets this so ShowDropButton will not show the button again in the same round.
	/// Only Init clears it.
	/// </summary>
	private bool dropDone;
	public static int[] playerAVT;

	public GameObject pachinkoGuy, pachinkoBubble;
	public PachinkoController pachinkoController;

	public GameObject buyPachinko;

	private GameObject go;

	[Header("Fast Runs")]
	public int numberOfRuns = 10;
	public bool pachinkoMode = true;
	public	bool fastRunCheck = false;
	/// <summary>
	/// Counts calls to DoFastRunCheck. With numberOfRuns 10, calls 1 to 10 start a run and the
	/// eleventh returns at once.
	/// </summary>
	private int fastRunsCounter = 0;
	public PachinkoController.Pachinko fastRunType;
	/// <summary>
	/// Each run's coins, with and without the multiplier, averaged after every run in PachinkoDone.
	/// </summary>
	List<int> fastRunList = new List<int>();
	List<int> fastRunListNoMulti = new List<int>();
	float myWait = 0.2f;

	void FastRunStart(){
		fastRunsCounter = 0;
		fastRunList = new List<int>();
		fastRunListNoMulti = new List<int>();
		DoFastRunCheck();
	}

	/// <summary>
	/// Each call starts one run. PachinkoDone calls this again after logging, which chains the
	/// runs.
	/// </summary>
	public void DoFastRunCheck(){
		fastRunsCounter++;
		if(fastRunsCounter>numberOfRuns)return;
		fastRunCheck = true;
		Persistence.Instance.SetTimeScales(5);
		PachinkoController.FORCEMODE = fastRunType;
		Init();
		// Applied again because Init calls SetFF(false), which sets the time scales back to 1.
		Persistence.Instance.SetTimeScales(5);
		StartCoroutine("RunCheck");
	}

	IEnumerator RunCheck(){
		// WaitForSeconds counts scaled time, so a GRND.Range value of 10 at scale 5 gives 2 s,
		// which passes in 0.4 s of real time.
		yield return StartCoroutine(MyDelayMethod(GRND.Range(0,20)/Time.timeScale));
		PachinkoDrop();
		Time.timeScale = 5;
	}

	private static GUIPachinko _instance = null;
	
	/// <summary>
	/// Looks the component up on first access and caches it. If none is found, the lookup runs
	/// again next time.
	/// </summary>
	public static GUIPachinko Instance{
		get{ 
			if(_instance == null){
				_instance = FindObjectOfType(typeof(GUIPachinko)) as GUIPachinko;
			}
			return _instance;
		}
	}
	
	/// <summary>
	/// Only transitionMidIn is handled, and it restarts the round through Init.
	/// </summary>
	public void TransitionCallback(string action){
		switch(action){
		case "transitionMidIn":
			Init();
			break;
		}
	}

	public static string bubbleText;

	void SetBubbleText(){
		if(!OptionsManager.tipsEnabled)return;
		bubbleText = PachinkoBubbleComments.CreateBubbleText(playerAVT);
	}

	/// <summary>
	/// true enables the camera effect and passes 2.5 to SetTimeScales. false disables the effect
	/// and passes 1.
	/// </summary>
	public void SetFF(bool mode){

		if(mode){
			ffFX.enabled = true;
			Persistence.Instance.SetTimeScales(SLOW_FF_MODIFIER);
		}else{
			ffFX.enabled = false;
			Persistence.Instance.SetTimeScales(NORMAL_FF_MODIFIER);
		}
	}

	public void SetCartSlowing(bool mode){
		if(pachinkoState == State.result) return;
	}

	const float NORMAL_FF_MODIFIER = 1;
	const float SLOW_FF_MODIFIER = 2.5f;

	public void ShareCoinsScoreOverlay(){
		GuiOverlayWindowManager.Instance.ShowPanel(GuiOverlayWindowManager.Panel.pachinkoCoinShare);
	}
	
	public void ShareCoinsScore(){
		
		ShareCoinsScoreOverlay();
		
	}

	public static void SetPachinkoGravity(){
	
		Physics.gravity = new Vector3(0, -11, 0);
		
	}

	public void PachinkoCardUnlocked(){
		
		pachinkoCardUnlocked = true;
		
	}

	/// <summary>
	/// Clears every per-round value and hides all UI groups before branching, so repeated calls
	/// leave nothing from the previous round.
	/// </summary>
	void Init(){

		pachinkoCardUnlocked = false;

		int cID = GRND.Range(1, CharacterClassData.Instance.AvailableRandoms.Count);

		playerAVT = CharacterClassData.Instance.AvailableRandoms[cID];

		PachinkoPin.score = 0;

		ScenesManager.activeGUI = this.gameObject;

		pachinkoCoinsEarned = 0;

		inDropCoins.SetActive(false);
		
		EnvironmentManager.Instance.PachinkoReady();
		
		dropDone = false;
		
		SetFF(false);
		
		SetCartSlowing(false);

		inDropCherry.SetActive(false);

		SetGameObjects(startVisible, false);
		SetGameObjects(introVisible, false);
		SetGameObjects(gameVisible, false);
		SetGameObjects(doneVisible, false);

		multiEnd.SetActive(false);
		
		bothEnd.SetActive(false);

		bottomBarShare.SetActive(false);
		shareMiddle.SetActive(false);
		
		CartParticles.Instance.SetParticles(false);
		
		multiplier = 1;
		
		pachinkoState = State.intro;

		pachinkoGuy.SetActive(true);

		pachinkoMachine.BroadcastMessage("InitPachinko", SendMessageOptions.DontRequireReceiver);

		dropButton.SetActive(false);
		buyCardsTeaser.SetActive(false);
		pachinkoGuy.SetActive(false);
		pachinkoBubble.SetActive(false);

		Persistence.Instance.DoFogColor();

		pachinkoController.PlaceSpecials();

		// In pachinkoMode the round starts in intro with the intro UI. Otherwise it waits in buy
		// with the buy panel, and ShowDropButton refuses to show the button until BuyDropIn runs.
		if(PachinkoController.pachinkoMode){
			buyPachinko.SetActive(false);
			pachinkoState = State.intro;
			SetGameObjects(introVisible, true);
			PachinkoStartCamera();

		}else{
			buyPachinko.SetActive(true);
			pachinkoState = State.buy;
			PachinkoBuyCamera();
		}

	}

	void PachinkoStartCamera(){
		
		pachinkoMachine.BroadcastMessage("StartPachinko", SendMessageOptions.DontRequireReceiver);
		
	}
	
	void PachinkoBuyCamera(){
		pachinkoMachine.BroadcastMessage("BuyScreen", SendMessageOptions.DontRequireReceiver);
	}



	/// <summary>
	/// Shown only while hidden, outside the buy state and before this round's drop. Turning it off
	/// and on, then broadcasting DORestart, replays its animation from the start.
	/// </summary>
	public void ShowDropButton(){
		if(dropButton.activeSelf)return;

		if(pachinkoState == State.buy)return;
		if(dropDone)return;

		dropButton.SetActive(false);
		dropButton.SetActive(true);
		dropButton.BroadcastMessage("DORestart", false, SendMessageOptions.DontRequireReceiver);
	}

	public void BuyDropIn(){
	
		buyPachinko.SetActive(false);
		
		pachinkoState = State.intro;
		
		FastForwardIntro();
		
	}

	public void FastForwardIntro(){
		if(pachinkoState != State.intro)return;
		pachinkoState = State.dropWait;
		ShowDropButton();
		_c_FollowCamera.Instance.DropCam();
		IntroDone();
	}
	
	public void IntroDone(){
		pachinkoState = State.dropWait;
	}

	/// <summary>
	/// Waits 0.5, 0.2, 0.4 and 1.6 s of scaled time, 2.7 s in all, revealing the cart, the X and
	/// the score type in turn. It then hides them and hands over to the regular result.
	/// </summary>
	IEnumerator ShowResultTypeMulti(){
		
	yield return StartCoroutine(MyDelayMethod(0.5f));
		
		float myWait = 0.5f;
		multiEnd.SetActive(true);
		multiCart.SetActive(true);
		multiX.SetActive(false);
		multiScoreType.SetActive(false);
		
		yield return StartCoroutine(MyDelayMethod(0.2f));
		
		multiX.SetActive(true);
		
		yield return StartCoroutine(MyDelayMethod(0.4f));
		
		multiScoreType.SetActive(true);
		
		yield return StartCoroutine(MyDelayMethod(1.6f));
		scoreType.SetActive(false);
		multiEnd.SetActive(false);
		
		StartCoroutine("ShowResultTypeRegular");
	}

	IEnumerator ShowResultTypeRegular(){
	
		yield return StartCoroutine(MyDelayMethod(0.2f));
		
		bothSorry.SetActive(false);
		scoreType.SetActive(false);

		bothEnd.SetActive(true);
		bothMessageType.SetActive(false);
		bothScoreType.SetActive(true);
		bothScoreType.GetComponent<TextMeshProUGUI>().text = pachinkoCoinsEarned.ToString();
		
		float myWait = 0.5f;
		
		yield return StartCoroutine(MyDelayMethod(myWait*0.5f));
		
		bothMessageType.SetActive(true);
		endCoins.SetActive(true);
		endCoins.BroadcastMessage("AddToVisualScore", pachinkoCoinsEarned, SendMessageOptions.DontRequireReceiver);
		// Sets the time scale back to 1, undoing the speed-up that Update applies on touch during
		// the result.
		Persistence.Instance.SetTimeScales(1);
		if(multiplier == 1)bothSorry.SetActive(true);
		
		yield return StartCoroutine(MyDelayMethod(1));
		
		//CHECK FOR PROMO NOTIFICATIONS JUMPPADS
		if(!Persistence.JUMPPADS && (PresentManager.ShowNotificationsTeaserWindow())){
			GuiOverlayWindowManager.Instance.ShowPanel(GuiOverlayWindowManager.Panel.notifications);
			OptionsManager.notificationOverlayShown++;
			AnalyticsManager.Instance.NotificationOverlayShown();
		}
		
		//CHECK FOR BUY CARD
		if(CoinBank.Instance.BuyCardForCoinsPossible()){
			// Buying is checked again after the next delay for the teaser, so each check reflects
			// the bank at its own moment.
			bothEnd.GetComponent<DG.Tweening.DOTweenAnimation>().DORestart(false);
		}
		
		yield return StartCoroutine(MyDelayMethod(0.15f));
		
		//CHECK FOR SHARE
		if(multiplier == 1) bottomBarShare.SetActive(true);
		
		//SHOW BUY CARDS
		if(CoinBank.Instance.BuyCardForCoinsPossible()) buyCardsTeaser.SetActive(true);
		
		//UNLOCK PACHINKO CARD IF TRUE
		if(pachinkoCardUnlocked){
			CharacterBank.Instance.UnlockPachinkoCharacter();
			pachinkoCardUnlocked = false;
		}
		
		yield return StartCoroutine(MyDelayMethod(0.4f));
		
		if(multiplier != 1)shareMiddle.SetActive(true);
		
		yield return StartCoroutine(MyDelayMethod(1));
		
	}

	IEnumerator MyDelayMethod(float delay){
		yield return new WaitForSeconds(delay);
	}

	/// <summary>
	/// Setting pachinkoMode true makes the next Init take the intro path instead of the buy screen.
	/// </summary>
	public void PachinkoDrop(){
		
		PachinkoController.pachinkoMode = true;

		inDropCoins.SetActive(true);
		inDropCherry.SetActive(true);
		pachinkoState = State.drop;
		dropDone = true;
		SetGameObjects(startVisible, false);
		SetGameObjects(gameVisible, true);
		dropButton.SetActive(false);
		DropPachinkoCoin.Instance.DropCoin();
		_c_FollowCamera.Instance.DropCam();
		// A paid drop charges coins once and records the payment in paidDropStore for
		// PachinkoDone's analytics call. paidDrop is cleared either way, so it cannot carry into
		// the next drop.
		if(PachinkoController.paidDrop){
			CoinBank.Instance.UseCoinChinkoDrop();
			paidDropStore = true;
		}
		PachinkoController.paidDrop = false;
	}

	bool paidDropStore = false;

	/// <summary>
	/// A multiplier finish takes PachinkoCartMultiplier.multiplier; otherwise the 1 set by Init
	/// stays. A 3x cart with score 40 gives 120 coins, and a plain finish gives 40.
	/// </summary>
	public void PachinkoDone(bool multi){
		SetFF(false);
		SetCartSlowing(false);
		pachinkoState = State.result;
		
		SetGameObjects(doneVisible, true);
		SetGameObjects(gameVisible, false);
		
		GUIMultiplierCart.SetActive(false);
		
		if(multi){
			AnalyticsManager.Instance.UnlockAchievement("achievement_multiplier_coinchinko_tier1");
			StatisticsManager.CoinchinkoMutlipliers();
			StatisticsManager.Instance.gameObject.SendMessage("CheckForShoppingCart", SendMessageOptions.DontRequireReceiver);
			SoundManager.Instance.BeatPlay("endBig01", 0, 1);
			
			multiplier = PachinkoCartMultiplier.multiplier;
			pachinkoCoinsEarned = (int)multiplier*PachinkoPin.score;
			AnalyticsManager.Instance.PachinkoDone(pachinkoCoinsEarned, paidDropStore);
			
			if(!fastRunCheck){
				CartParticles.Instance.SetParticles(true);
				StartCoroutine("ShowResultTypeMulti");
			}
			
		}else{
			pachinkoCoinsEarned = (int)multiplier*PachinkoPin.score;
			AnalyticsManager.Instance.PachinkoDone(pachinkoCoinsEarned, paidDropStore);
			if(!fastRunCheck)StartCoroutine("ShowResultTypeRegular");
		}
		
		paidDropStore = false;
		
		pachinkoCoinsEarned = (int)multiplier*PachinkoPin.score;
		
		// Fast runs skip payout and the result screens, so coin and powerup balances stay
		// unchanged.
		if(!fastRunCheck){
			CoinBank.Instance.AddCoins(pachinkoCoinsEarned);
			CoinBank.Instance.AddPowerups(PachinkoPin.powerUp);
			
			SetBubbleText();
			
			pachinkoMachine.BroadcastMessage("PachinkoDone", SendMessageOptions.DontRequireReceiver);
		}
		//------------ FAST RUN
		if(fastRunCheck){
			// med first holds the mean of all runs so far: runs of 40 and 120 give 80. The graph
			// receives it rounded up by CeilToInt.
			float med = 0;
			fastRunList.Add(pachinkoCoinsEarned);
			fastRunListNoMulti.Add(PachinkoPin.score);
			for(var i=0; i<fastRunList.Count; i++){
				med+= fastRunList[i];
			}
			med/=fastRunList.Count;
			Debug.Log("FASTRUN SCORE " + pachinkoCoinsEarned);
			Debug.Log("FASTRUN MEDIAN " + med);
			DebugGraph.MultiLog(Color.red, pachinkoCoinsEarned);
			DebugGraph.MultiLog(Color.green, Mathf.CeilToInt(med));
			med=0;
			for(var j=0; j<fastRunListNoMulti.Count; j++){
				med+= fastRunListNoMulti[j];
			}
			med/=fastRunListNoMulti.Count;
			DebugGraph.MultiLog(Color.white, PachinkoPin.score);
			DebugGraph.MultiLog(Color.yellow, Mathf.CeilToInt(med));
			Debug.Log("FastRunScore Without multiplier " + PachinkoPin.score);
			Debug.Log("FASTRUN MEDIAN Without multiplier " + med);
			DoFastRunCheck();
		}
	}
	
	/// <summary>
	/// In the result state, a touch or a held left mouse button sets the time scales to 2 on every
	/// frame it lasts.
	/// </summary>
	void Update(){

		if(pachinkoState==State.result){
			if(Input.touchCount > 0 || Input.GetMouseButton(0)) {
				Persistence.Instance.SetTimeScales(2);
			}
		}
	}

	private void SetGameObjects(GameObject[] which, bool mode){
		foreach (GameObject g in which) {
			g.SetActive(mode);
			g.SendMessage("Activated", SendMessageOptions.DontRequireReceiver);
		}
	}
}
