/*
 * Shows a large detail view of one card that can be dragged to spin. It uses the same avt pair and
 * face refresh as CollectorsCard, plus a use button, an optional ribbon and a speech bubble. Each
 * frame Update reads the touch or mouse position and casts a ray through the GUI camera to find
 * presses on a collider tagged "card". Horizontal drag becomes a z spin on rotateRoot, which slows
 * down after release. A press that barely moved counts as a tap and plays an elastic squash tween,
 * and after a random number of taps the card speaks through the bubble.
 */
using UnityEngine;
using UnityEngine.UI;
using PathologicalGames;
using System;
using DG.Tweening;
using UnityEngine.EventSystems;
using TMPro;

public class CollectorsCardDetail : MonoBehaviour {
	public CharacterClassDataSet myClassSet;
	public Color classColor;
	public Color cardColor;
	public CardAvatar cardAvatar;
	public TextMeshProUGUI myClassName;
	public TextMeshProUGUI myCardChar;
	public TextMeshProUGUI myClassPerk;
	public CardSet mother;
	public Color lastColor;
	public bool highlight;
	public Vector3 startScale;
	public bool cardAvailable;
	public GameObject corner;
	public TextMeshProUGUI doublesType;
	public TextMeshProUGUI mission;
	public GameObject missionGO;
	public Image cornerImage;
	public Transform buttonAttach;
	public Transform rotateRoot;
	public DOTweenAnimation scaleAni;
	public Transform useButton;
	public Transform addButton;
	public Transform buyButton;
	public Transform dudeRoot;
	int tweenType;
	public GameObject boundsGO;
	/// <summary>
	/// rotProp is the Euler angle applied to rotateRoot. speedDiff holds the latest horizontal
	/// delta and, after release, acts as the spin velocity.
	/// </summary>
	Vector3 rotProp = new Vector3(0f, 0f, 3f);
	Vector3 speedDiff = new Vector3(0f, 0f, 0f);
	Vector3 lastPos = new Vector3(0f, 0f, 0f);
	Vector3 beforeLastPos = new Vector3(0f, 0f, 0f);
	public DragMode dragMode;
	public bool dragOn;
	bool turnStart = true;
	public Image cardImage;
	private Vector3 startRot;
	public GameObject bubble;
	public TextMeshProUGUI bubbleText;
	int tapsNeeded;
	int tapCount;
	/// <summary>
	/// Total absolute horizontal travel in pixels since the press began; it starts at 0.001.
	/// </summary>
	float movedAbs = 0.001f;
	public bool touchTweenEnd = true;

	GameObject newRibbon;
	CardRibbons cardRibbon;

	CharacterClassDataSet charClass;
	bool isAvailable;

	public int[] avt = new int[2] {1, 1};

	/// <summary>
	/// Plays the tap tween, which counts a tap and may call Talk, then forces the bubble to show
	/// this fixed text over anything Talk set.
	/// </summary>
	public void AddToCrew () {
		TryTouchTween ();
		bubble.SetActive (false);
		bubble.SetActive (true);
		bubbleText.text = "I AM READY!";
	}

	void Awake() {
		startScale = gameObject.transform.localScale;
		cornerImage = corner.transform.FindChild ("cardCorner").gameObject.GetComponent<Image> ();
		corner.SetActive (false);
		SetRaycastTarget (false);
		touchTweenEnd = true;
	}

	void Talk () {
		bubble.SetActive (false);
		bubble.SetActive (true);
		transform.parent.SetSiblingIndex (10);
		// Unity's int Range excludes the maximum, so this branch runs one time in three. It uses
		// the class comment from GuiCardCollection and falls back to a random translated comment
		// when that comment is empty.
		if (UnityEngine.Random.Range (0, 3) == 0) {
			GuiCardCollection.Instance.SetBubbleComment (avt[0], false);
			bubbleText.text = GuiCardCollection.Instance.bubbleText;
			if (GuiCardCollection.Instance.bubbleText == String.Empty) {
				bubbleText.text = TranslationManager.GetRandomUITranslation ("card_detail_comment");
			}
		} else {
			bubbleText.text = TranslationManager.GetRandomUITranslation ("card_detail_comment");
		}
		// tapsNeeded becomes 1 or 2, and the tap counter starts again.
		tapsNeeded = UnityEngine.Random.Range (1,3);
		tapCount = 0;
	}

	void CreateRibbon () {
		// Only skills, enviro and music classes get a ribbon. The ribbon is created once,
		// re-initialised on later InitCard calls, and hidden for other class types.
		if (CharacterClassData.characterClasses [avt [0]].type == CharacterClassDataSet.CharacterClassType.skills || CharacterClassData.characterClasses [avt [0]].type == CharacterClassDataSet.CharacterClassType.enviro || CharacterClassData.characterClasses [avt [0]].type == CharacterClassDataSet.CharacterClassType.music) {
			if (newRibbon == null) {
				newRibbon = GameObject.Instantiate (MaterialProvider.Instance.newRibbonDetailPrefab);
				cardRibbon = newRibbon.GetComponent<CardRibbons> ();
				newRibbon.transform.SetParent (transform, false);
				newRibbon.transform.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
				newRibbon.transform.localPosition = new Vector3 (0f, 0f, 0f);
				cardRibbon.InitRibbon (avt, false);
				newRibbon.SetActive (true);
			} else {
				cardRibbon.InitRibbon (avt, false);
				newRibbon.SetActive (true);
			}
		} else {
			if (newRibbon != null) {
				newRibbon.SetActive (false);
			}
		}
	}


	public void SetRaycastTarget (bool mode) {
		cardImage.raycastTarget = true;
	}

	Ray ray;
	RaycastHit rayHitInfo;
	Vector2 currentPos;
	bool touched;
	bool tapPossible;

	/// <summary>
	/// While touched, a hit on "card" within 3000 units moves the state from released to
	/// touchInside, arms a tap and resets movedAbs and turnStart. A miss moves touchInside to
	/// leave, which stays until release sets it back to released.
	/// </summary>
	bool RayCastCheck() {
		ray = ScreenOrientationManager.Instance.guiCamera.ScreenPointToRay(currentPos);
		rayHitInfo = default (RaycastHit);
		if (touched) {
			if (Physics.Raycast (ray, out rayHitInfo, 3000) && rayHitInfo.collider.CompareTag ("card")) {
				if (dragMode == DragMode.released) {
					turnStart = true;
					movedAbs = 0.001f;
					tapPossible = true;
					dragMode = DragMode.touchInside;
				}
				return true;
			} else {
				if (dragMode == DragMode.touchInside) {
					dragMode = DragMode.leave;
				}
			}
		}
		return false;
	}

	void ResetValues () {
		dragMode = DragMode.released;
		lastPos = new Vector3(0f, 0f, 0f);
		beforeLastPos = new Vector3(0f, 0f, 0f);
	}

	void Spinout() {
		// Each released frame keeps 92% of the speed, for example 10 then 9.2 then 8.46, so the
		// spin glides to a stop.
		speedDiff *= 0.92f;
		rotProp += speedDiff;
	}

	void Update() {
		RayCastCheck ();
		if (dragMode == DragMode.released) {

			// After release, the press counts as a tap if total movement stayed under 1% of screen
			// width (for example under 10.8 px on a 1080-wide screen). TryTouchTween clears
			// tapPossible, so this fires once per press.
			if (movedAbs / Screen.width < 0.01 && tapPossible) {
				TryTouchTween ();
			}

			Spinout ();

		} else {
			// A zero magnitude marks a sample as unset, so the first dragging frame seeds both
			// with the current position and gives a delta of 0.
			if (beforeLastPos.magnitude == 0f) {
				beforeLastPos = currentPos;
			}
			if (lastPos.magnitude == 0f) {
				lastPos = currentPos;
			}
			// The delta comes from the two previous samples, so it lags by one frame. A 20 px move
			// to the right gives speed -20 and turns rotProp.z by -8 degrees.
			speedDiff.z = -(lastPos.x - beforeLastPos.x);
			rotProp.z += speedDiff.z * 0.4f;
			movedAbs += Mathf.Abs (speedDiff.z);
			beforeLastPos = lastPos;
			lastPos = currentPos;
		}

		// Until a touch sets turnStart, which InitCard clears, rotProp follows rotateRoot's
		// current angles instead of driving them.
		if (turnStart) {
			rotateRoot.localEulerAngles = rotProp;
		} else {
			rotProp = rotateRoot.localEulerAngles;
		}
		// Touch devices read the first touch, and other devices read the mouse every frame with
		// the left button as the pressed state. Releasing the press resets the drag values.
		if (Persistence.TOUCHDEVICE) {
			if (Input.touchCount == 0) {
				touched = false;
				ResetValues ();
			} else {
				currentPos = Input.GetTouch (0).position;
				touched = true;	
			}
		} else {
			currentPos = Input.mousePosition;
			if (Input.GetMouseButton (0)) {
				touched = true;
			} else {
				touched = false;
				ResetValues ();
			}
		}
	}

	Tween touchTween;

	void TryTouchTween() {
		// Any running tween is killed first, so quick repeated taps restart from the squashed
		// scale.
		touchTween.Kill ();
		touchTweenEnd = false;
		tapPossible = false;
		// The check runs before the increment, so with tapsNeeded 2 the card speaks on the third
		// tap. Talk resets tapCount to 0, and it then becomes 1.
		if (tapCount >= tapsNeeded) {
			Talk ();
		}
		tapCount++;
		// InitCard sets tweenType to 1, so the z squash is used after init. The scale starts at
		// half and springs back to 1 over 0.75 s with elastic overshoot.
		if (tweenType == 0) {
			rotateRoot.transform.localScale = new Vector3 (0.5f, 1f, 1f);
			touchTween =  rotateRoot.DOScaleX (1f, 0.75f).SetEase (Ease.OutElastic).OnComplete (TouchTweenDone);
		}

		if (tweenType == 1) {
			rotateRoot.transform.localScale = new Vector3 (1f, 1f, 0.5f);
			touchTween =  rotateRoot.DOScaleZ (1f, 0.75f).SetEase (Ease.OutElastic).OnComplete (TouchTweenDone);
		}
	}

	public void TouchTweenDone() {
		touchTween.Kill ();
		touchTweenEnd = true;
	}

	public void InitCard (int[] initAvt) {
		InitCard (initAvt, null);
	}

	public void InitCard (int[] initAvt, CardSet mth) {
		// Hides the bubble, resets the drag and tap state and restores the scale before the ribbon
		// and face are rebuilt for the new avt.
		bubble.SetActive (false);
		tapsNeeded = UnityEngine.Random.Range (1,3);
		turnStart = false;
		dragMode = DragMode.released;
		tweenType = 1;
		avt = initAvt;
		mother = mth;
		SpawnCardAvatar ();
		SendMessage ("RefreshCard", SendMessageOptions.DontRequireReceiver);
		rotateRoot.transform.localScale = Vector3.one;
		ResetValues ();
		tapPossible = false;
		CreateRibbon ();
		RefreshCard ();
	}

	public void Despawn () {
		// Despawns only if the "Assets" pool reports this transform as spawned.
		if (PoolManager.Pools ["Assets"].IsSpawned (transform)) {
			PoolManager.Pools ["Assets"].Despawn(transform);
		}
	}

	public void RefreshCard () {
		// Both buttons are hidden first. The use button comes back only for a card with non-zero
		// availability, and the add button is not shown again here.
		useButton.gameObject.SetActive (false);
		addButton.gameObject.SetActive (false);

		myClassSet = CharacterClassData.characterClasses[avt[0]];

		if (CharacterClassData.Instance.CheckIndividualTargetCondition (avt, myClassSet)) {
			missionGO.SetActive (false);
		} else {
			missionGO.SetActive (true);
		}

		mission.text = myClassSet.currentIndividualConditionValues [avt [1]] + "/" + myClassSet.individualConditionTargets [avt [1]].ToString();

		classColor = myClassSet.classColor;
		cardColor = myClassSet.cardColor;
		myClassName.text = myClassSet.className;
		myCardChar.text = myClassSet.cardCharList [avt [1]];

		charClass = CharacterClassData.characterClasses [avt [0]];

		string prefix = myClassSet.cardInfo;

		isAvailable = CharacterClassData.Instance.CheckIndividualTargetCondition (avt);
		if (myClassSet.classCurrentlyLockedByCondition || !isAvailable) {
			myClassName.text = myClassSet.classNameLocked;
			prefix = myClassSet.cardInfoLocked;
		}


		if (charClass.currentAvailability [avt [1]] == 0) {
			cardColor = GuiColorProvider.Instance.unavailableCardsColor;
			cardAvailable = false;
		} else {
			cardAvailable = true;
		}
		BroadcastMessage ("SetColor", cardColor, SendMessageOptions.DontRequireReceiver);

		if (charClass.currentAvailability [avt [1]] <= 1) {
			corner.SetActive (false);
		} else {
			corner.SetActive (true);
			cornerImage.color = ColorHelper.ReturnRibbonColor (cardColor);
			doublesType.text = charClass.currentAvailability [avt [1]].ToString ();
		}

		prefix = prefix.Replace ("@value", myClassSet.perkFactor.ToString ());
		if (myClassSet.useNamesForClassname && charClass.currentAvailability [avt [1]] > 0) {
			prefix = myClassSet.characterNames [avt [1]];
		}


		if (cardAvailable) {
			useButton.gameObject.SetActive (true);
		} 

		myClassPerk.text = prefix;



		cardAvatar.RefreshMaterial ();

	}

	void SpawnCardAvatar () {
		cardAvatar.SpawnAvatar (avt);
	}

	public enum DragMode { released, touchInside, leave }
}
