/*
 * Base behaviour for a player avatar. Awake wires it to the PlayerIdentifier, the rigidbody and
 * the controller, reads the class data set chosen by avt[0], and sets the starting cooldown mode
 * and skill-label visibility. Each frame, Update runs the cooldown check, jump damping,
 * dead-player interaction, the skill-label timer, shapeshift expiry and a fall-through guard. A
 * smash moves an active skill into charging, and CooldownCheck restores it after a number of waves
 * that shrinks as more class members become available. Subclasses override the virtual hooks to
 * add class perks, while KillPlayer and KillAvatarControl end the avatar's play.
 */
using UnityEngine;
using PathologicalGames;
using DG.Tweening;
using TMPro;
using System;

public class PlayerClass : MonoBehaviour
{
    string[] yells = new string[] { "yell1", "yell2", "yell3", "yell4"};
    string[] bones = new string[] { "bone1", "bone2", "bone3", "bone4"};

    [HideInInspector]
    public PlayerController myPlayerController;
    
    [HideInInspector]
    public float myPitch;
    [HideInInspector]
    public bool destroyed = false;
    GameObject go;
    [HideInInspector]
    public bool dead = false;

    string mySound;
    TextMesh tm;
    [HideInInspector]
    private bool trollRelease = true;
    [HideInInspector]
    private int trollType;

    [HideInInspector]
    public bool autopilot = false;

    [HideInInspector]
    public Vector3 jumpVelocity = new Vector3(0, 26, 0);
    public Vector3 padJumpVelocity = new Vector3(0, 29, 0);
    public Vector3 originalJumpVelocity;
    public PlayerIdentifier pID;
    public SuperTrolling superTrolling;
    public GameObject skill;
    public bool skillVisible;
    public Rigidbody rb;
    float hideCounter;
    public bool jumping;
    public int[] avt = new int[2];
    /// <summary>
    /// 99 stands for "not yet landed". It blocks air jumps until Update first sees the player on
    /// the ground and resets the count to 0.
    /// </summary>
    public int jumps = 99;
    public int maxJumps = 1;
    [HideInInspector]
    public Vector3 slowDownForce = new Vector3(0, -70, 0);
    public Color classColor = new Color(0.3f, 0.3f, 0.3f, 1f);
    public float showLabelTimeStart = 2.25f;
    public float showLabelTimeGame = 1.8f;
    Transform trans;
    CharacterClassDataSet myClassSet;
    public Color bloodColor;
    bool newColorSet;
    public Transform transGo;
    public int waveWaitCounter;
    /// <summary>
    /// Wave of the last smash, which the cooldown countdown counts from. ResetCoolDown sets it to
    /// -999.
    /// </summary>
    public int lastSmashWave = 999;
    SpriteRenderer cooldownImage;
    SpriteRenderer skillLevel;
    bool gameStarted;
    TextMeshPro skillType;
    Vector3 skillEuler = new Vector3(0, 270, 0);
    Tween tween;

    float jumpStartTime;
    bool showIconIngame = false;

    Vector2 jumpVal;

    public float jumpStartScale = 0.3f;
    public float jumpMaxScale = 1.4f;
    public Ease ease = Ease.InCubic;
    public float inDur = 0.1f;
    public float dur = 0.15f;

    public CoolDown cooldownMode = CoolDown.none;
    public CoolDown lastCooldownMode = CoolDown.none;
    
    float cardOffset;

    float offsetComp;

    float skillShowWait;

    bool skillTip = false;

    GameObject inGameType;

    private int superChargeLevel;

    public Vector3 collisionVelocity;
    private WaveMovement waveMov;

    /// <summary>
    /// Makes the controller a ghost or not, depending on the special-god-mode flag.
    /// </summary>
    public void SetMakeMeSpecial()
    {
        if (!CHEATER.SPECIALGODMODE)
        {
            myPlayerController.MakeGhost(false);
        }
        else
        {
            myPlayerController.MakeGhost(true);
        }
    }

    public void NewBloodcolor(Color col)
    {
        bloodColor = col;
        newColorSet = true;
    }

    public void Awake()
    {
        pID = GetComponent<PlayerIdentifier>();
        pID.plc = this;
        maxJumps = 1;
        skill = pID.skill;
        skillLevel = pID.skillLevel.GetComponent<SpriteRenderer>();
        cooldownMode = CoolDown.none;
        lastCooldownMode = CoolDown.none;
        // The inspector jump velocity is saved before the pad override may replace it, so either
        // value can be restored later.
        originalJumpVelocity = jumpVelocity;
        trans = transform;
        myPlayerController = GetComponent<PlayerController>();
        SetMakeMeSpecial();
        if (CHEATER.PADVELOCITY == true)
        {
            jumpVelocity = padJumpVelocity;
        }
        else
        {
            jumpVelocity = originalJumpVelocity;
        }
        rb = GetComponent<Rigidbody>();

        // A lowered centre of mass, together with the 1000 mass set below, shapes how the body
        // reacts to the forces added in JumpHeight and KillPlayer. Both of those scale their force
        // by rb.mass.
        rb.centerOfMass = new Vector3(0, -2, 0);

        tm = transform.Find("Number").gameObject.GetComponent<TextMesh>();

        
        cooldownImage = pID.classSkillIcon.GetComponent<SpriteRenderer>() ;
        rb.mass = 1000;
        rb.interpolation = RigidbodyInterpolation.Interpolate;
        myPitch = GRND.Range(0.5f, 2.0f);
        avt = pID.avt;
        cooldownImage.sprite = MaterialProvider.Instance.classIcons[avt[0]];
        pID.classSkillIcon.GetComponent<UGUI_ImageColorFlickr>().enabled = false;
        myClassSet = CharacterClassData.characterClasses[avt[0]];
        // Runs before cooldownMode is chosen below. For enviro or music classes, its
        // HideSkillLevel path can set cooldownMode to inactive early, and the block below then
        // overwrites it.
        ScanAvailableClassDudes();

        // Skills, enviro and music classes get a skill icon. A shapeshifted player starts active,
        // anyone else starts in the start-screen state, and all other class types are inactive.
        if (myClassSet.type == CharacterClassDataSet.CharacterClassType.skills || myClassSet.type == CharacterClassDataSet.CharacterClassType.enviro || myClassSet.type == CharacterClassDataSet.CharacterClassType.music)
        {
            if (pID.shiftStatus != PlayerIdentifier.ShapeShift.none)
            {
                cooldownMode = CoolDown.active;
            }
            else
            { 
                cooldownMode = CoolDown.startscreen;
            }
            

        }
        else
        {
            cooldownMode = CoolDown.inactive;
        }

        if (myClassSet.type == CharacterClassDataSet.CharacterClassType.skills && myClassSet.coolDownSkill == true )
        {
            showIconIngame = true;
        }

        cooldownImage.color = ColorHelper.LabelColor(myClassSet.cardColor);
        // The body can only move vertically and turn about Y; knocks from other axes are ignored
        // until KillPlayer clears these constraints.
        rb.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;

        skillLevel.color = ColorHelper.LabelColor(myClassSet.cardColor);
        SetAutopilot();

        pID.innerDude.localScale = new Vector3(1, 1, 1);

        // LateAwake is the hook subclasses use for their setup, so it runs after all base fields
        // are wired. SetCooldownIndicators then shows the icons for the mode chosen above.
        LateAwake();
        SetCooldownIndicators();
    }

    /// <summary>
    /// Scales the icon root's start position by val, corrected for the avatar's card scale. For
    /// example, val 2 with a scaleOffset.x of 0.5 gives cardOffset 4, so the icon root sits at
    /// labelStartPos * 4. Without a CardScaleOffset the divisor stays 1.
    /// </summary>
    public void PositionHelpers(float val)
    {
        offsetComp = 1;

        cardOffset = val;
        if (pID.currentAvatar.GetComponent<CardScaleOffset>() != null  )
        {
            offsetComp = pID.currentAvatar.GetComponent<CardScaleOffset>().scaleOffset.x ;
        }

        cardOffset =val/ offsetComp;
        pID.iconRoot.transform.localPosition = pID.labelStartPos * cardOffset;

        
    }

    //virtual functions for abilities
    public virtual void LateAwake()
    {
        EnvironmentManager.Instance.ChangePlayerWeatherTo(EnvironmentManager.Type.none, pID.myPlayerNum, avt);
    }

    

    public virtual void PropHit(PoolHelper.Prop myPropType)
    {
       

    }
    public virtual void Start()
    {
        
    }

    /// <summary>
    /// Base version only returns early for dead or destroyed players; subclasses add the swipe
    /// action.
    /// </summary>
    public virtual void PlayerSwipe()
    {

        if (dead)
        {
            return;
        }

        if (destroyed == true)
        {
            return;
        }
    }

    public void ShrinkAgain()
    {
        // Second half of the squash bounce: returns the inner model's Z scale to 1 after DoJump
        // stretched it.
        tween = pID.innerDude.DOScaleZ(1, dur).SetEase(ease).SetId(666); //fake bounce
    }

    public virtual void AirJump()
    {
        DoJump();
    }
    /// <summary>
    /// Stops the bounce tween so it does not keep scaling a despawned model.
    /// </summary>
    public void GameOverDespawn()
    {
        if (tween != null)
        {
            if (tween.IsActive())
            {
                tween.Kill();
            }
        }
        
    }
    /// <summary>
    /// Replays a jump's look and launch velocity without the dead, count and touch-mode checks, and
    /// without the sound or the jump-time record.
    /// </summary>
    public void DoReplayJump()
    {
        pID.innerDude.localScale = new Vector3(1f, 1f, jumpStartScale);
        tween = pID.innerDude.DOScaleZ(jumpMaxScale, inDur).SetEase(ease).SetId(666).OnComplete(ShrinkAgain);
        myPlayerController.touchMode = PlayerController.TouchMode.jumping;
        rb.velocity = jumpVelocity;
    }

    /// <summary>
    /// Landing resets the jump count. In the air, a jump is allowed only while jumps &lt; maxJumps.
    /// With maxJumps 1, one jump from the ground makes jumps 1, so a second press in the air is
    /// refused.
    /// </summary>
    public virtual void DoJump()
    {

        if (dead)
        {
            return;
        }

        if (destroyed == true)
        {
            return;
        }

        // A blocked press stops single-jump classes only; classes with extra jumps fall through to
        // the count check.
        if (myPlayerController.pressBlock)
        {
            if (maxJumps <= 1)
            {
                return;
            }
        }

        if (myPlayerController.onGround)
        {
            jumps = 0;
        }

        if (myPlayerController.onGround || jumps < maxJumps)
        {
            autopilot = false;

            jumping = true;
            jumps++;

            // The jump is counted, but a jump already in progress gets no new velocity or bounce.
            // Only the stored jumps value changes.
            if (myPlayerController.touchMode == PlayerController.TouchMode.jumping)
            {
                return;
            }
            pID.innerDude.localScale = new Vector3(1f, 1f, jumpStartScale);
            tween = pID.innerDude.DOScaleZ(jumpMaxScale, inDur).SetEase(ease).SetId(666).OnComplete(ShrinkAgain);
            myPlayerController.touchMode = PlayerController.TouchMode.jumping;
            rb.velocity = jumpVelocity;
            SoundManager.Instance.BeatPlay("jump003", 0f, myPitch);

            // Stores (start time, -1) while a wave is timed. DoRelease later fills the -1 with the
            // release time.
            if ((Control.Instance.waveTime != -1f))
            {
                jumpStartTime = Control.Instance.waveTime;
                myPlayerController.jumpTimes.Add(new Vector2(jumpStartTime, -1f));
            }
        }
    }

    /// <summary>
    /// availableClassDudes is clamped to at least 1, because SetSkillLevel uses it minus one as an
    /// index into the level sprites.
    /// </summary>
    public void ScanAvailableClassDudes()
    {
        pID.availableClassDudes = CharacterClassData.Instance.ReturnClassCount(avt[0]);
        if (pID.availableClassDudes == 0)
        {
            pID.availableClassDudes = 1;
        }
        pID.myShapeShiftLevel = CharacterClassData.Instance.ReturnClassCount((int)MaterialProvider.AVATARGROUPS.ALIENS);
        SetSkillLevel();
        
        if (myClassSet.type == CharacterClassDataSet.CharacterClassType.skills || myClassSet.type == CharacterClassDataSet.CharacterClassType.enviro || myClassSet.type == CharacterClassDataSet.CharacterClassType.music)
        {
            ShowSkillLevel();
        }
        else
        {
            HideSkillLevel();
        }

        CooldownCheck();
    }

    public void SetSkillLevel()
    {
        // Picks the level sprite by shift state. Ready uses the shapeshift level minus one,
        // clamped so the index is never negative. Swapped always uses index 3. An unshifted player
        // uses the class count minus one.
        if (pID.shiftStatus == PlayerIdentifier.ShapeShift.ready )
        {
            if (pID.myShapeShiftLevel < 1)
            {
                pID.myShapeShiftLevel = 1;
            }
            skillLevel.sprite = MaterialProvider.Instance.levels[pID.myShapeShiftLevel - 1];
        }
        else if (pID.shiftStatus == PlayerIdentifier.ShapeShift.swapped)
        {
            skillLevel.sprite = MaterialProvider.Instance.levels[3];
        }
        else if (pID.shiftStatus == PlayerIdentifier.ShapeShift.none)
        {
            skillLevel.sprite = MaterialProvider.Instance.levels[pID.availableClassDudes - 1];
        }
    }

    /// <summary>
    /// For enviro and music classes, hiding the label also switches the cooldown icons off. The
    /// skill object itself is only deactivated if it is currently active.
    /// </summary>
    public void HideSkillLevel()
    {
        skillTip = false;
        if (myClassSet.type == CharacterClassDataSet.CharacterClassType.enviro || myClassSet.type == CharacterClassDataSet.CharacterClassType.music)
        {
            cooldownMode = CoolDown.inactive;
            SetCooldownIndicators();
        }


        if (!skill.activeSelf)
        {
            return;
        }

        skillVisible = false;
        skill.SetActive(skillVisible);
    }

    
    public void ShowSkillLevel()
    {

        // Resetting hideCounter to 0 restarts the timer that AlignSkill uses to hide the label
        // again.
        skillVisible = true;
        skill.transform.eulerAngles = skillEuler;
        hideCounter = 0;
        skill.SetActive(skillVisible);
    }

    /// <summary>
    /// hideCounter at -1 means the label timer is off. While the timer runs, the label is kept at a
    /// fixed rotation and hidden after skillShowWait seconds: 2.25 on the start screen and 1.8 in
    /// game by default.
    /// </summary>
    private void AlignSkill()
    {
        
        if (hideCounter >= 0)
        {
            if (Control.Instance.mode == Control.State.gameover)
            {
                HideSkillLevel();
            }
            else
            {
                if (dead)
                {
                    HideSkillLevel();
                }
                else
                {
                    skill.transform.eulerAngles = skillEuler;
                    if (hideCounter >= 0)
                    {
                        hideCounter += Time.deltaTime;
                        if (Control.Instance.mode == Control.State.startscreen)
                        {
                            skillShowWait = showLabelTimeStart;
                        }
                        else
                        {
                            skillShowWait = showLabelTimeGame;
                        }

                        // On the start screen, a skills class with more than one spawn shows one
                        // class comment once 20% of the wait has passed, which is 0.45 s by
                        // default. skillTip makes sure it shows only once per label showing.
                        if (myClassSet.type == CharacterClassDataSet.CharacterClassType.skills)
                        {
                            if (pID.numberOfSpawns > 1)
                            {
                                if (Control.Instance.mode == Control.State.startscreen)
                                {
                                    if (hideCounter >= (skillShowWait * 0.2f))
                                    {
                                        if (skillTip == false)
                                        {
                                            skillTip = true;
                                            InGameBubbleManager.Instance.ShowPlayerSpecificText(pID, myClassSet.classComment[UnityEngine.Random.Range(0, myClassSet.classComment.Length)]);
                                            InGameBubbleManager.Instance.ClearTimer();
                                            InGameBubbleManager.Instance.HideAfter(1.5f);

                                        }
                                    }

                                }
                            }
                        }

                        if (hideCounter >= skillShowWait)
                        {
                            // Setting the counter to -1 stops the timer, so the label is hidden
                            // only once.
                            hideCounter = -1;
                            HideSkillLevel();
                        }
                    }
                }             
            }
        }
    }

    public virtual void EarlyStartGame()
    {
        // Leaving the start screen picks the in-game icon state. Classes that hide the skill icon
        // in game go inactive, others go active.
        if (cooldownMode == CoolDown.startscreen)
        {
            if (myClassSet.hideSkillIconInGame == true)
            {
                cooldownMode = CoolDown.inactive;
            }
            else
            {
                cooldownMode = CoolDown.active;
            }
               
         }

        SetCooldownIndicators();
        myPlayerController.canSwipe = false;

        gameStarted = true;
        SetGameDefaults();
        CooldownCheck();
    }


    public virtual void InGameStartGame()
    {
       
    }

    public virtual void StartGame()
    {
    
    }

    public void SetGameDefaults()
    {
        myPlayerController.dragDetectionWait = myPlayerController.gameDragDetectionWait;
    }

    //generic smash
    public virtual void DoSmashed(People scr)
    {
        if (destroyed == true)
        {
            return;
        }

        if (myClassSet.coolDownSkill && avt[0] != (int)MaterialProvider.AVATARGROUPS.COINDOUBLER)
        {
            TriggerCooldown();
        }
    }

    public virtual void ResetCoolDown()
    {
        // lastCooldownMode is set to anti, which is never a current mode, so the next
        // SetCooldownIndicators call cannot take its "unchanged" early return and must redraw the
        // active icons.
        lastSmashWave = -999;
        lastCooldownMode = CoolDown.anti;
        cooldownMode = CoolDown.active;
        
    }

    public void TriggerCooldown()
    {
        TriggerCooldown(false);
    }
    /// <summary>
    /// Does nothing during the super-charged powerup. Only an active skill starts a cooldown unless
    /// forced. A player with 4 class members or any shapeshift is restored to active at once.
    /// </summary>
    public void TriggerCooldown(bool forced)
    {
        if (PowerupManager.CURRENTPOWERUP == PowerupManager.PowerUpType.superCharged)
        {
            return;
        }

        if (cooldownMode == CoolDown.active || forced == true)
        {
            if (pID.availableClassDudes == 4 || pID.shiftStatus != PlayerIdentifier.ShapeShift.none)
            {
                ResetCoolDown();
            }
            else
            { 
                cooldownMode = CoolDown.charging;
            }

            // Runs after ResetCoolDown, so the -999 set there is replaced by the current wave.
            lastSmashWave = Control.wave;
        }
    }

    public void DoBaseSmashed(People scr) //class smash
    {
        if (destroyed == true)
        {
            return;
        }

        DoSmashed(scr);

    }

    /// <summary>
    /// Only redraws when the mode has changed since the last call. Inactive hides both icons. Start
    /// screen shows a steady skill icon. Active shows the skill icon, flickering only for cooldown
    /// skills. Charging shows only the charging icon.
    /// </summary>
    private void SetCooldownIndicators()
    {
        if (lastCooldownMode == cooldownMode)
        {
            return;
        }

        lastCooldownMode = cooldownMode;

        if (cooldownMode == CoolDown.inactive)
        {
            pID.classSkillIcon.SetActive(false);
            pID.chargingIcon.SetActive(false);
            pID.classSkillIcon.GetComponent<UGUI_ImageColorFlickr>().enabled = false;
            return;
        }
        else
        {
            if (cooldownMode == CoolDown.startscreen)
            {
                pID.classSkillIcon.SetActive(true);
                pID.classSkillIcon.GetComponent<UGUI_ImageColorFlickr>().enabled = false;
                pID.chargingIcon.SetActive(false);
            }
            
            if (cooldownMode == CoolDown.active)
            {
                if (myClassSet.coolDownSkill)
                {
                    pID.classSkillIcon.GetComponent<UGUI_ImageColorFlickr>().enabled = true;
                }
                else
                {
                    pID.classSkillIcon.GetComponent<UGUI_ImageColorFlickr>().enabled = false;
                }

                pID.classSkillIcon.SetActive(true);
                pID.chargingIcon.SetActive(false);
            }

            if (cooldownMode == CoolDown.charging)
            {
                pID.classSkillIcon.SetActive(false);
                pID.classSkillIcon.GetComponent<UGUI_ImageColorFlickr>().enabled = false;
                pID.chargingIcon.SetActive(true);
            }
        }
    }

    public void CooldownCheck()
    {
        // A dead player's icons are switched off directly and the mode logic is skipped.
        if (dead)
        {
          if(pID.classSkillIcon.activeSelf)
            {
                pID.classSkillIcon.SetActive(false);
            }
            if (pID.chargingIcon.activeSelf)
            {
                pID.chargingIcon.SetActive(false);
            }
            return;
        }

        if(cooldownMode == CoolDown.inactive)
        {
            return;
        }

        if (Control.Instance.mode == Control.State.startscreen)
        {
            cooldownMode = CoolDown.startscreen;
        }
        else
        {
            // Waves needed equal 4 minus the class count. For example, a smash at wave 5 with 2
            // members gives cooldownWavesLeft = 7 - wave, and the skill is active again from wave
            // 8. With 4 members, or while shapeshifted, it resets at once.
            if (cooldownMode == CoolDown.charging)
            {
                pID.cooldownWavesLeft = (lastSmashWave + (4 - pID.availableClassDudes)) - Control.wave;

                if ((lastSmashWave + (4 - pID.availableClassDudes) + 1) <= Control.wave || pID.availableClassDudes == 4 || pID.shiftStatus != PlayerIdentifier.ShapeShift.none)
                {
                    ResetCoolDown();
                }
            }
        }

        SetCooldownIndicators();
    }

    public virtual void Update()
    {
        // The first landing turns the initial 99 into 0, which enables air jumps.
        if (myPlayerController.onGround)
        {
            if (jumps == 99)
            {
                jumps = 0;
            }
        }

        CooldownCheck();
        JumpHeight();
        Troll();
        AlignSkill();
        BackShiftCheck();
        GroundGlitchPrevent();

    }
 
    /// <summary>
    /// A swapped shape lasts for the shapeshift level in waves, or 4 waves during the super-charged
    /// powerup. For example, a swap at wave 3 with level 2 reverts at wave 6.
    /// </summary>
    private void BackShiftCheck()
    {
        if (pID.shiftStatus == PlayerIdentifier.ShapeShift.swapped)
        {
            if (dead)
            {
                return;
            }
            superChargeLevel = pID.myShapeShiftLevel;
            if (PowerupManager.CURRENTPOWERUP == PowerupManager.PowerUpType.superCharged)
            {
                superChargeLevel = 4;
            }

            if (Control.wave > (pID.swapWave + superChargeLevel))
            {
                pID.BackShift();
                SetSkillLevel();
            }
        }
    }

    /// <summary>
    /// A live body that has sunk to y = -2 or below is stopped and put back at y = 1.
    /// </summary>
    private void GroundGlitchPrevent()
    {
        if (!dead)
        {
            if (trans.position.y <= -2)
            {
                rb.velocity = Vector3.zero;
                trans.position = new Vector3(trans.position.x, 1, trans.position.z);
            }
        }
    }

    /// <summary>
    /// Landing with almost no speed clears the jumping flag. While a jump is rising, a downward
    /// force of ten times the upward speed, times mass and a frame-rate factor, brakes it. At 20
    /// upward speed, mass 1000 and 1/60 s, that is a downward force of 200000.
    /// </summary>
    public virtual void JumpHeight() 
    {
        if (autopilot)
        {
            return;
        }

        if (dead)
        {
            return;
        }

        if (myPlayerController.onGround && myPlayerController.isReplayGhost == false)
        {
            if(rb.velocity.magnitude < 0.5f)
            {
                jumping = false;
            }
        }
        else
        {
            if (myPlayerController.touchMode == PlayerController.TouchMode.jumping)
            {
                if (rb.velocity.y > 0)
                {
                    slowDownForce.y = rb.velocity.y * 10;
                    rb.AddForce(-slowDownForce * rb.mass * (60f * Time.deltaTime) / 1);
                } 
            }
        }
    }

    /// <summary>
    /// Same braking as JumpHeight for replays, without the autopilot, dead, replay-ghost or
    /// touch-mode checks. The dangling else means the jumping flag is cleared only when on the
    /// ground and nearly still.
    /// </summary>
    public void ReplayJumpHeight()
    {
        if (!myPlayerController.onGround)
        {
            if (rb.velocity.y > 0)
            {
                slowDownForce.y = rb.velocity.y * 10;
                rb.AddForce(-slowDownForce * rb.mass * (60f * Time.deltaTime) / 1);
            }
        }
        else
        
        if(rb.velocity.magnitude < 0.5f)
        {
            jumping = false;
        }
    }

    public void DoRelease()
    {
        // Closes the latest jump record with the release time. An empty list yields (0,0), whose y
        // is not -1, so the method returns before indexing the list. An already closed record also
        // returns.
        if ((Control.Instance.waveTime != -1f))
        {
            if (myPlayerController.jumpTimes.Count < 1)
            {
                jumpVal = new Vector2(0, 0);
            }
            else
            {
                jumpVal = myPlayerController.jumpTimes[myPlayerController.jumpTimes.Count - 1];
            }

            if (jumpVal.y != -1)
            {
                return;
            }

            jumpVal.y = Control.Instance.waveTime;
            myPlayerController.jumpTimes[myPlayerController.jumpTimes.Count - 1] = jumpVal;

            JumpHeight();
        }
    }

    public virtual void Troll()
    {
        if (destroyed == true)
        {
            return;
        }

        if (autopilot)
        {
            return;
        }

        // A dead player fires one dead-user interaction each time the drag counter reaches 0. Any
        // non-zero counter re-arms it.
        if (dead)
        {
            if (myPlayerController.dragDetectionCounter == 0f)
            {
                if (trollRelease == true)
                {
                    EnvironmentManager.Instance.DeadUserInteraction(trollType);
                    trollRelease = false;
                }
                trollRelease = false;
            }
            else
            {
                trollRelease = true;
            }
        }
    }

    public virtual void DoBotJump()
    {
        rb.velocity = new Vector3(0, 30, 0);
        SoundManager.Instance.BeatPlay("jump003", 0f, myPitch);
    }

    /// <summary>
    /// On autopilot, a grounded player jumps with a fixed upward speed of 30 and no jump counting.
    /// </summary>
    public virtual void AutoJump()
    {
        if (dead)
        {
            return;
        }

        if (autopilot)
        {
            if (myPlayerController.onGround)
            {
                DoBotJump();
            }
        }
    }

    public virtual void SetAutopilot()
    {
        if(Persistence.AUTOPILOT == true)
        {
            autopilot = true;
        }
        else
        {
            autopilot = false;
        }
    }

    public virtual void KillAvatarControl()
    {
        // The bubble is hidden before the guard, so it is hidden even on a repeat call.
        if (skillTip)
        {
            InGameBubbleManager.Instance.HideBubble();
        }
        if (destroyed == true)
        {
            return;
        }

        destroyed = true;
        pID.classSkillIcon.SetActive(false);
        HideSkillLevel();
        // Destroying this component alone leaves the GameObject and its other components in place.
        Destroy(this);
    }

    public virtual void KillPlayer()
    {
        
        // Kills are ignored for already-dead players, in god mode, and in the Windows editor while
        // left shift is held. Otherwise the player is counted, removed from Control and marked
        // dead.
        if (skillTip)
        {
            InGameBubbleManager.Instance.HideBubble();
        }
        if (dead)
        {
            return;
        }

        if (CHEATER.GODMODE)
        {
            return;
        }

        //editor only: holding left shift keeps the player alive
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (Input.GetKey(KeyCode.LeftShift))
            {
                return;
            }
        }

        StatisticsManager.PlayerKill();
        Control.Instance.RemovePlayer(pID);
        InGameBubbleManager.Instance.PlayerDie(this);

        dead = true;
        cooldownMode = CoolDown.inactive;

        if (OptionsManager.bloodEnabled)
        {

            // Blood and bones come from the "Game" pool and are registered with Persistence, under
            // its spawn parent, 1.5 units above the player. The bones get a random Y turn.
            transGo = PoolManager.Pools["Game"].Spawn(PoolHelper.Instance.blood.transform);
            Persistence.AddSpawn(transGo);

            transGo.parent = Persistence.SPAWNATTACH;
            transGo.position = transform.position + new Vector3(0, 1.5f, 0);
            if (newColorSet)
            {
                transGo.GetComponent<Renderer>().material.color = bloodColor;
            }

            transGo = PoolManager.Pools["Game"].Spawn(PoolHelper.Instance.bones.transform);
            Persistence.AddSpawn(transGo);
            transGo.parent = Persistence.SPAWNATTACH;
            transGo.position = transform.position + new Vector3(0, 1.5f, 0);
            transGo.eulerAngles = transGo.eulerAngles + new Vector3(0, GRND.Range(-170f, 170f), 0);
        }

        rb.ResetCenterOfMass();

        // Clearing the constraints lets the corpse tumble on every axis. The force is applied at a
        // point up to 10 units off centre, so the body also spins.
        rb.constraints = RigidbodyConstraints.None;
        Vector3 deathForce;
        if (Control.Instance.mode == Control.State.gameover)
        {
            // At game over the multiplier is 2500, with narrower vertical and sideways ranges than
            // the in-game 500.
            deathForce = new Vector3(GRND.Range(0.5f, 5.0f), GRND.Range(1, 4), GRND.Range(-3, 3)) * 2500 * rb.mass;
        }
        else
        {
            deathForce = new Vector3(GRND.Range(0.5f, 5.0f), GRND.Range(1, 10), GRND.Range(-15, 15)) * 500 * rb.mass;
        }
        float spread = 10f;
        rb.AddForceAtPosition(deathForce, transform.position + new Vector3(GRND.Range(-spread, spread), GRND.Range(-spread, spread), GRND.Range(-spread, spread)));

        SoundPlay(yells, true);
        SoundPlay(bones, true);

    }

    /// <summary>
    /// Picks one clip at random. When usePitch is false, the myPitch field is overwritten with 1,
    /// so later sounds from this player also play at pitch 1.
    /// </summary>
    public void SoundPlay(string[] mytypes, bool usePitch)
    {
        mySound = mytypes[GRND.Range(0, mytypes.Length)];
        if (!usePitch)
        {
            myPitch = 1f;
        }
        SoundManager.Instance.BeatPlay(mySound, 0f, myPitch);
    }

    public void SoundPlay(string mytype, bool usePitch)
    {
        if (!usePitch)
        {
            myPitch = 1f;
        }
        SoundManager.Instance.BeatPlay(mytype, 0f, myPitch);
    }

    /// <summary>
    /// Modes drive the icons in SetCooldownIndicators. none is the starting value, and anti is only
    /// ever stored as the last mode, to force a redraw.
    /// </summary>
    public enum CoolDown { none, inactive, startscreen, charging, active, anti, passive }//anti is for race to 2

    private void OnCollisionEnter(Collision col)
    {
        
        if (Control.Instance.mode == Control.State.gameover)
        {
            return;
        }
        if (col.gameObject.CompareTag("Enemy"))
        {
            // The relative velocity is stored on any enemy hit, even if the player is already
            // dead.
            collisionVelocity = col.relativeVelocity;
            if (!dead)
            {
                if (Control.Instance.gameMode.revengeMode)
                {
                    // In revenge mode, the kill is credited by the hitString of the enemy
                    // rigidbody's WaveMovement, if it has one.
                    waveMov = col.collider.attachedRigidbody.gameObject.GetComponent<WaveMovement>();
                    if (waveMov != null)
                    {
                        StatisticsManager.AddPlayerKill(waveMov.hitString);
                    }
                }

                KillPlayer();
            }            
        }
    }

}
