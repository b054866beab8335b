/*
 * Drives the flip of a reveal card through the init, waitWiggle, turn and remove states. Init
 * restarts the tweens with id 666, restores scale and rotation and starts the wiggle. A click
 * while the card wiggles tries to buy it for coins and turns it on success. ForceReveal turns the
 * card without a purchase and disables clicks. OnDoneRealTurn and OnDoneTurn report to whichever
 * reveal screens exist, play the done effects and send RevealDone.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.EventSystems;
using CodeStage.AntiCheat.ObscuredTypes;

public class RevealControl:MonoBehaviour, IPointerClickHandler{
	public enum RevealMode {init, waitWiggle, turn, done, remove};
	public RevealMode state;


	private Vector3 startScale;
	private Quaternion startRot;

	public ParticleSystem[] turnSystems;
	public ParticleSystem[] doneSystems;
	public DOTweenAnimation[] initTweens;
	public DOTweenAnimation[] waitWiggleTweens;
	public DOTweenAnimation[] turnTweens;
	public DOTweenAnimation[] doneTweens;

	private bool clickActive = true;



	void Awake(){
		// Captured in Awake so that Init can restore the pose each time it runs.
		startScale = transform.localScale;
		startRot = transform.rotation;
	}
	// Use this for initialization
	void Start () {
		Init ();
	}
	
	public void Init(){
		// Rewinds every tween with the id 666, including delays, then plays them.
		DOTween.Rewind (666, true);
		DOTween.Play (666);
		state = RevealMode.init;
		transform.localScale = startScale;
		transform.rotation = startRot;
		StartWiggle ();
	}

	private void StartWiggle(){
		foreach (DOTweenAnimation dotw in waitWiggleTweens) {
						dotw.DOPlay ();
				}
		state = RevealMode.waitWiggle;
	}

	private void StopWiggle(){
		foreach (DOTweenAnimation dotw in waitWiggleTweens) {
			dotw.DOPause();
		}
	}

	public virtual  void OnPointerClick (PointerEventData eventData)
	{
				// ForceReveal turns clicks off, and nothing in this class turns them back on.
				if (!clickActive)
						return;
				// Only a card that is still wiggling can be bought, so clicks during or after the
				// turn do nothing.
				if (state == RevealMode.waitWiggle) {
						ObscuredInt[] character = new ObscuredInt[2];
						character [0] = GetComponent<CollectorsCard> ().avt [0];
						character [1] = GetComponent<CollectorsCard> ().avt [1];
						// The card turns only if BuyCharacterForCoins returns true, and it is
						// refreshed before the turn starts.
						if (CharacterBank.Instance.BuyCharacterForCoins(character)){
							SendMessage ("RefreshCard", SendMessageOptions.DontRequireReceiver);
							

							Turn ();
						}
				}

	}
	//==========================================================================================
	public void ForceReveal(){
		CharacterClassData.Instance.CountClassAvatars();
		clickActive = false;
		SendMessage ("RefreshCard", SendMessageOptions.DontRequireReceiver);
		state =RevealMode.turn;
		BroadcastMessage ("HideFakePriceButton", SendMessageOptions.DontRequireReceiver);

		BroadcastMessage ("LookThroughGlitchFixer", SendMessageOptions.DontRequireReceiver);
		StartParticleSystems (turnSystems);
		StopDoTweens (waitWiggleTweens);
		StopWiggle ();
		PlayDoTweens (turnTweens);
	}
	//==========================================================================================	
	public void SetRemoveState(){
		state = RevealMode.remove;
	}

	/// <summary>
	/// Each screen's OnRealTurnDone runs if that screen has an instance; both run when both exist.
	/// </summary>
	public void OnDoneRealTurn(){
		if (GUISingleRevealScene.Instance != null)
			GUISingleRevealScene.Instance.OnRealTurnDone ();

		if (GUIRevealSceneNoDouble.Instance != null)
			GUIRevealSceneNoDouble.Instance.OnRealTurnDone ();
	}

	private void Turn(){

		// The parent is passed because the three-card screen stores the card's root object, not
		// this child.
		if (GUISingleRevealScene.Instance != null)
			GUISingleRevealScene.Instance.CardSelected (transform.parent.gameObject);

		BroadcastMessage ("HideFakePriceButton", SendMessageOptions.DontRequireReceiver);
		BroadcastMessage ("LookThroughGlitchFixer", SendMessageOptions.DontRequireReceiver);
		BroadcastMessage ("ChosenCard", SendMessageOptions.DontRequireReceiver);
		state = RevealMode.turn;
		StopDoTweens (waitWiggleTweens);
		PlayDoTweens (turnTweens);
		StartParticleSystems (turnSystems);

	}

	public void OnDoneTurn(){

		if (GUISingleRevealScene.Instance != null)
			GUISingleRevealScene.Instance.CardRevealEnd ();

		if (GUIRevealSceneNoDouble.Instance != null)
			GUIRevealSceneNoDouble.Instance.CardRevealEnd ();

		if (GUIRevealFullSet.Instance != null)
			GUIRevealFullSet.Instance.CardRevealEnd ();

		PlayDoTweens (doneTweens);
		StartParticleSystems (doneSystems);
		BroadcastMessage ("RevealDone", SendMessageOptions.DontRequireReceiver);
		// ScenesManager.activeGUI must already be set by the screen that is showing.
		ScenesManager.activeGUI.SendMessage ("OnDoneTurn", SendMessageOptions.DontRequireReceiver);
	}

	private void StartParticleSystems(ParticleSystem[] which){
		foreach (ParticleSystem ps in which) {
			ps.Play();
		}
	}
	private void StopParticleSystems(ParticleSystem[] which){
		foreach (ParticleSystem ps in which) {
			ps.Stop();
		}
	}

	private void PlayDoTweens(DOTweenAnimation[] which){
		foreach (DOTweenAnimation dto in which) {
			// Rewinding before play restarts each tween from its beginning instead of resuming it.
			dto.DORewind();
			dto.DOPlay();
		}
	}
	private void SetGameObjects(GameObject[] which, bool md){
		foreach (GameObject go in which) {
			go.SetActive (md);
			go.SendMessage("Activate",SendMessageOptions.DontRequireReceiver);

		}
	}
	
	private void StopDoTweens(DOTweenAnimation[] which){
		foreach (DOTweenAnimation dto in which) {
			dto.DOPause();
		}
	}




}
