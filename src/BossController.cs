/*
 * Runs a boss robot through intro, fight, fall and death. InitRobot scatters every body part and
 * tweens each one back with a growing delay, and the head tween's completion calls StartRobot,
 * which unpauses the lane, starts the animators and broadcasts StartShooting. Each BossHit can
 * raise a damage stage that turns on smoke and fire, and at the needed count DestroyRobot drops
 * the robot under gravity. OnCollisionStay then watches for a sharp change in impact speed and
 * calls RobotHitGround, which breaks the parts into loose rigid bodies and ends the wave. isDead
 * and hasExploded keep the fall and the break-up to one run each.
 */
using UnityEngine;
using DG.Tweening;
/// <summary>
/// Boss controller.
/// </summary>
public class BossController : MonoBehaviour {

	/// <summary>
	/// Stage of the fight, moved forward by InitRobot, StartRobot, DestroyRobot and RobotHitGround
	/// in that order; FixedUpdate adds a tremor shake while it is intro.
	/// </summary>
	public enum BossMode {
		intro,
		fight,
		fall,
		death
	};

	public Animator lowerBody; // top-level parent body
	public Animator upperbody; // top-level parent body

	// target transforms of the robot
	public WaveMovement robotLane;
	public Transform belly, chest, head, leftUpperArm, leftLowerArm, leftHand, rightUpperArm, rightLowerArm,
	rightHand,leftUpperLeg, leftLowerLeg, leftAnkle, leftFoot,rightUpperLeg, rightLowerLeg, rightAnkle, rightFoot;

	// the starting transform of the robot
	public Transform bellyStart, chestStart, headStart, leftFootStart, leftArmStart, rightFootStart, rightArmStart;

	public BoxCollider fallCollider;

	public ParticleSystem smokeL;
	public ParticleSystem smokeR;
	public ParticleSystem smokeBellyL;
	public ParticleSystem smokeBellyR;
	public ParticleSystem fireL;
	public ParticleSystem fireR;
	public ParticleSystem fireBelly;

    /// <summary>
    /// Running sum of tween delays, so each part starts after the one set up before it.
    /// </summary>
    float delayTotal;
    Ease ease = Ease.OutCubic;
    float delayBetween = 0.25f;
    float tweenTime = 1.8f;

    Vector3 toPos = new Vector3(0, 0, 0);
    Vector3 toRotation = new Vector3(0, 0, 0);

    Rigidbody myLaneRB;
    bool initialised;

	/// <summary>
	/// Hits taken so far, compared in BossHit against a threshold that grows with bosses beaten.
	/// </summary>
	public int hits;
	bool isDead;
	/// <summary>
	/// Damage stage from 0 to 3. Each stage turns on more effects and can only be entered from the
	/// stage before it.
	/// </summary>
	int damageMode;
	bool hasExploded;
	public BossMode bossMode;

	private static BossController _instance;

	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <value>The instance.</value>
	public static BossController Instance {
		// Finds the first BossController in the scene on first access and caches it.
		get {
			if (_instance == null)
				_instance = GameObject.FindObjectOfType(typeof(BossController)) as BossController;
			return _instance;
		}
	}

	void Awake () {
		
	}

	/// <summary>
	/// Executed when boss hit.
	/// </summary>
    public void BossHit() {
		// Example with hitNeeded 10: belly smoke at hit 1, side smoke and belly fire at
		// ceil(4.0)=4, side fire at ceil(7.0)=7, destruction at 10. The stages are checked in
		// order within one call, so with hitNeeded 1 a single hit runs all three and then
		// DestroyRobot.
		int hitNeeded = GameSettings.INCIDENT_BOSS_HITSREQUIRED + StatisticsManager.statsObject.bossBeaten;
        hits++;
		_c_Shake.Instance.StartBossHitShake();
        if(hits >= 1 && damageMode == 0) {
            damageMode = 1;
            smokeBellyL.enableEmission = smokeBellyR.enableEmission = true;
        }
        if(hits >= (Mathf.CeilToInt(hitNeeded * 0.4f)) && damageMode == 1) {
            damageMode = 2;
            smokeL.enableEmission = smokeR.enableEmission = true;
            fireBelly.enableEmission = true;
        }
        if(hits >= Mathf.CeilToInt(hitNeeded * 0.7f) && damageMode == 2) {
            damageMode = 3;
            fireL.enableEmission = fireR.enableEmission = true;
        }
        
        if(hits >= hitNeeded) {
			DestroyRobot();
        }
    }

	/// <summary>
	/// Inits the robot.
	/// </summary>
	/// <param name="wm">Wm.</param>
    public void InitRobot(WaveMovement wm) {        
        
        // Later calls are ignored, so the assembly runs only once per controller.
        if (initialised)
            return;
		bossMode = BossMode.intro;
		fallCollider.enabled = false;
        robotLane = wm;
		Control.Instance.waveAnnounce = true;
        initialised = true;
        // delayTotal has to start at zero because SetStartAnimation adds every part's delay to it.
        delayTotal = 0;
        myLaneRB = robotLane.GetComponent<Rigidbody>();
        // Animation and effects are frozen before the parts are scattered.
        StopRobot();
        InitAssembly();
    }

	/// <summary>
	/// Stops the robot.
	/// </summary>
	public void StopRobot() {
        // Turns off every particle effect, sets both animators to speed 0, pauses the lane and
        // makes its body kinematic so the robot holds still.
        smokeL.enableEmission = false;
        smokeR.enableEmission = false;
        fireL.enableEmission = false;
        fireR.enableEmission = false;
        smokeBellyL.enableEmission = smokeBellyR.enableEmission = false;
        fireBelly.enableEmission = false;
        lowerBody.speed = 0;
        upperbody.speed = 0;
        if (robotLane != null)
            robotLane.lanePause = true;
		robotLane.rb.isKinematic = true;
    }

	void LateUpdate() {
		if (Control.Instance.mode != Control.State.gameplay)
			return;
		// Continue and boss-revive requests are flags that are used up here once each. Objects
		// under SPAWNATTACH are told to finish reviving after 1 and to blow up boss projectiles.
		if (Control.Instance.continueChosen) {
			Control.Instance.continueChosen = false;
			Persistence.SPAWNATTACH.BroadcastMessage("ReviveDoneAfter", 1, SendMessageOptions.DontRequireReceiver);
			Persistence.SPAWNATTACH.BroadcastMessage("ExplodeBossProjectiles", SendMessageOptions.DontRequireReceiver);
		}

		if (bossRevive) {
			bossRevive = false;
			Persistence.SPAWNATTACH.BroadcastMessage("ReviveDoneAfter", 1, SendMessageOptions.DontRequireReceiver);
			Persistence.SPAWNATTACH.BroadcastMessage("ExplodeBossProjectiles", SendMessageOptions.DontRequireReceiver);
		}
	}

	bool bossRevive;

	/// <summary>
	/// Tells the boss revive.
	/// </summary>
	public void TellBossRevive() {
		if (Control.Instance.mode != Control.State.gameplay)
			return;
		// This only records the request; LateUpdate sends the broadcasts.
		bossRevive = true;
    }

	void Update() {
		// PosForce runs both per frame and per physics step so that the paused boss stays pinned.
		PosForce();
	}

    void FixedUpdate() {
		if (bossMode == BossMode.intro)
			_c_Shake.Instance.StartTremmorShake();
        PosForce();
    }

    Vector3 lanePos;

	void PosForce() {
		if (Control.Instance.mode != Control.State.gameplay)
			return;
        if (isDead)
            return;
        // While the lane is paused and the boss is alive, the boss is held at its local origin,
        // the lane is kept unrotated and its body stays kinematic, which cancels any drift.
        if (robotLane.lanePause && myLaneRB != null) {
            transform.localPosition = new Vector3(0, 0, 0);
            myLaneRB.transform.eulerAngles = new Vector3(0, 0, 0);
            myLaneRB.isKinematic = true;
        }        
    }

	/// <summary>
	/// Starts the robot.
	/// </summary>
	public void StartRobot() {

        // Reached from the head tween's OnComplete once the whole body has assembled. It undoes
        // StopRobot's freeze and starts shooting on every receiver under the lane.
        lowerBody.speed = 1;
        upperbody.speed = 1;       
        robotLane.lanePause = false;
		robotLane.rb.isKinematic = false;
        robotLane.lanePause = false;
        robotLane.BroadcastMessage("StartShooting", SendMessageOptions.DontRequireReceiver);
		bossMode = BossMode.fight;
		InGameBubbleManager.Instance.ShowRandomPlayerText(TranslationManager.GetRandomUITranslation("Incident_bossfight_bubbleComment"), 2.5f);

    }

    void InitAssembly() {
        // Start delays add up: belly 0, left upper leg 1.25, then 0.25 more per part, so the right
        // foot starts at 3.0, the chest at 3.25, the left hand at 4.75 and the head at 5.3. The
        // head's 2.7 second tween ends about 8 seconds in.
        lanePos = robotLane.transform.position;

        SetStartAnimation(belly, bellyStart, 2.0f, 0.0f);
        
        SetStartAnimation(leftUpperLeg, leftFootStart, tweenTime, 1 +delayBetween);
        SetStartAnimation(leftLowerLeg, leftFootStart, tweenTime, delayBetween);
        SetStartAnimation(leftAnkle, leftFootStart, tweenTime, delayBetween);
        SetStartAnimation(leftFoot, leftFootStart, tweenTime, delayBetween);
        SetStartAnimation(rightUpperLeg, rightFootStart, tweenTime, delayBetween);
        SetStartAnimation(rightLowerLeg, rightFootStart, tweenTime, delayBetween);
        SetStartAnimation(rightAnkle, rightFootStart, tweenTime, delayBetween);
        SetStartAnimation(rightFoot, rightFootStart, tweenTime, delayBetween);       

        SetStartAnimation(chest, chestStart, tweenTime, delayBetween);
        SetStartAnimation(rightUpperArm, rightArmStart, tweenTime, delayBetween);
        SetStartAnimation(rightLowerArm, rightArmStart, tweenTime, delayBetween);
        SetStartAnimation(rightHand, rightArmStart, tweenTime, delayBetween);
        SetStartAnimation(leftUpperArm, leftArmStart, tweenTime, delayBetween);
        SetStartAnimation(leftLowerArm, leftArmStart, tweenTime, delayBetween);
        SetStartAnimation(leftHand, leftArmStart, tweenTime, delayBetween);
        // Only the head tween triggers StartRobot, and it ends last (8.0 seconds against 6.55 for
        // the left hand), so the fight begins once assembly is complete.
        SetStartAnimation(head, headStart, tweenTime * 1.5f, 0.3f + delayBetween)
            .OnComplete(StartRobot);
    }

	Rigidbody myRB;

	/// <summary>
	/// Destroys the robot.
	/// </summary>
	public void DestroyRobot() {
		// isDead makes destruction happen only once and also stops PosForce from pinning the body.
		if (isDead)
			return;
		isDead = true;
		_c_Shake.Instance.StartSimpleShake();
		bossMode = BossMode.fall;
        lowerBody.enabled = false;
        upperbody.enabled = false;
		robotLane.lanePause = true;
		fallCollider.enabled = true;
		// Tells every receiver under SPAWNATTACH, such as the projectile spawners, to stop firing.
		Persistence.SPAWNATTACH.BroadcastMessage("StopBossSpawning", SendMessageOptions.DontRequireReceiver);        
        
		// The boss's own rigid body gets gravity and is moved under Spawner so it falls free of
		// the lane. RobotHitGround later relies on the myRB set here.
		myRB = GetComponent<Rigidbody>();
		myRB.isKinematic = false;
        myRB.useGravity = true;
        myRB.transform.parent = Spawner.Instance.transform;

		if (Control.Instance.mode != Control.State.gameplay)
			return;
		if (Control.Instance.mode == Control.State.gameplay)
			UnlockModule_Army.bossBeaten = true;
	}

	/// <summary>
	/// Robots the hit ground.
	/// </summary>
	public void RobotHitGround() {

		// Reached from OnCollisionStay after DestroyRobot, once the falling robot lands.
		bossMode = BossMode.death;
		_c_Shake.Instance.KillShake();

		if (Control.Instance.mode != Control.State.gameplay)
			return;
       
        myRB.gameObject.layer = LayerMask.NameToLayer("nothing");
		// Setting hasExploded makes later OnCollisionStay calls return early, so the break-up
		// cannot repeat.
		hasExploded = true;
		EnvironmentManager.Instance.ChangeBlock(false);
		EnvironmentManager.Instance.ChangeWeatherTo(EnvironmentManager.Type.bossreward);
		EnvironmentManager.Instance.ChangeBlock(true);

        // Each part becomes its own physics body before the boss object is deactivated below.
        // ActivateRB moves every part under Spawner, so the parts stay active when the boss is
        // hidden.
        ActivateRB(belly);
        ActivateRB(chest);
        ActivateRB(head);
        ActivateRB(leftUpperArm);
        ActivateRB(leftLowerArm);
        ActivateRB(leftHand);
        ActivateRB(rightUpperArm);
        ActivateRB(rightLowerArm);
        ActivateRB(rightHand);
        ActivateRB(leftUpperLeg);
        ActivateRB(leftLowerLeg);
        ActivateRB(leftAnkle);
        ActivateRB(leftFoot);
        ActivateRB(rightUpperLeg);
        ActivateRB(rightLowerLeg);
        ActivateRB(rightAnkle);
        ActivateRB(rightFoot);
        _c_Shake.Instance.StartStrongShake();

        smokeL.enableEmission = false;
        smokeR.enableEmission = false;
        fireL.enableEmission = false;
        fireR.enableEmission = false;
        smokeBellyL.enableEmission = smokeBellyR.enableEmission = false;
        fireBelly.enableEmission = false;
        myRB.gameObject.SetActive(false);
		// The lane is unpaused, the wave announcement is cleared, and the current wave is
		// despawned and force-ended so play moves on.
		robotLane.lanePause = false;
		Control.Instance.waveAnnounce = false;
		Spawner.Instance.DespawnCurrentWave();
        Control.Instance.ForceEndWave();
    }

	/// <summary>
	/// Activates the RB.
	/// </summary>
	/// <param name="which">Which.</param>
    void ActivateRB(Transform which) {
        
        // Turns a body part into a heavy, bouncing rigid body under Spawner. The added BossPart
        // drops its collider and layer once it lands on the ground.
        partRB = which.GetComponent<Rigidbody>();
        partRB.useGravity = true;
        partRB.mass = 500;
        partRB.angularDrag = 3f;
        partRB.isKinematic = false;
        boxCol = partRB.GetComponent<BoxCollider>();
        boxCol.isTrigger = false;
        boxCol.material = MaterialProvider.Instance.bouncyMaterial;
        partRB.transform.parent = Spawner.Instance.transform;
        partRB.gameObject.AddComponent<BossPart>();

    }

    Rigidbody partRB;
    BoxCollider boxCol;

	/// <summary>
	/// Sets the start animation.
	/// </summary>
	/// <returns>The start animation.</returns>
	/// <param name="bodyPart">Body part.</param>
	/// <param name="startTrans">Start trans.</param>
	/// <param name="tTime">T time.</param>
	/// <param name="delay">Delay.</param>
    Tween SetStartAnimation(Transform bodyPart, Transform startTrans, float tTime, float delay) {
        // The part's current pose becomes its target. The part is moved to its start anchor offset
        // by GRND.Range(-10, 10) on x and z, given a new rotation, and tweened back after the
        // running delay. The rotation tween is returned so that a caller can chain OnComplete.
        delayTotal += delay; ;
        toPos = bodyPart.position;
        toRotation = bodyPart.eulerAngles;
        bodyPart.position = startTrans.position + new Vector3(GRND.Range(-10, 10), 0, GRND.Range(-10, 10));
        bodyPart.eulerAngles = new Vector3(GRND.Range(-360f, 360f), GRND.Range(-360f, 360f), GRND.Range(-360f, 360f));

        bodyPart.DOMove(toPos, tTime).SetEase(ease).SetDelay(delayTotal);
		return bodyPart.DORotate(toRotation, tTime, RotateMode.Fast).SetEase(ease).SetDelay(delayTotal);
    }

    float lastRelVel = 0;
    float beforeLastRelVel = 0;
    public void OnCollisionStay(Collision col) {
        if (!isDead)
            return;
        if (hasExploded)
            return;
        // The two previous contact speeds are compared before the newest one is stored. After
        // readings of 30 and then 15, the next call sees a change of 15, which is above 10, and
        // calls RobotHitGround. beforeLastRelVel must be nonzero, so at least two readings are
        // needed.
        if (beforeLastRelVel != 0 && Mathf.Abs(beforeLastRelVel - lastRelVel) > 10 && !hasExploded)
            RobotHitGround();
        beforeLastRelVel = lastRelVel;
        lastRelVel = col.relativeVelocity.magnitude;
    }

}
