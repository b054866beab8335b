/*
 * Defines the player classes: each subclasses PlayerClass and changes behaviour through the
 * overrides. Most LateAwake overrides set this player's environment weather and run the class
 * setup, often scaled by pID.availableClassDudes. Some setup runs from LateAwake only away from
 * the start screen and again from StartGame. DoSmashed overrides add a class ability when the
 * player smashes something, usually gated by cooldown state and ended with TriggerCooldown. Glide
 * and Sports also change jumping through JumpHeight, DoJump and LateUpdate, reading the shared
 * PlayerController touchMode and onGround.
 */
using UnityEngine;
using PathologicalGames;
using System;
using DG.Tweening;

/// <summary>
/// Only sets snowy weather; the perk methods are empty.
/// </summary>
public class PlayerClassDoglikes : PlayerClass
{
    int waveskip;

    void ClassPerkInitsInGame()
    {
    }

    void ClassPerkInits()
    {
    }

    public override void StartGame()
    {
    }
    public override void LateAwake()
    {
        EnvironmentManager.Instance.ChangePlayerWeatherTo(EnvironmentManager.Type.snowy, pID.myPlayerNum, avt);


        ClassPerkInits();
    }
}

public class PlayerClassFaith : PlayerClass
{
    int resurrections;
    PlayerIdentifier myNextResurrection;
    GameObject resurrectGo;
    GameObject resurrectFX;
    int numPlayers;
    string resurrectSFX = "resurrect08";
    int[] faithAVT = new int[2];


    /// <summary>
    /// Resurrects a random other player on each smash outside cooldown. With no one to resurrect it
    /// calls ResetCoolDown, not TriggerCooldown.
    /// </summary>
    public override void DoSmashed(People scr) //smashed something
    {
        if (dead) { return; }

        if (destroyed) { return; }

        if (pID.cooldown) { return; }

        //RESURRECT RANDOMLY
        myNextResurrection = Control.Instance.ResurrectRandom(pID.myPlayerNum);

        if (myNextResurrection != null)
        {
            //StatisticsManager EVENT

            StatisticsManager.ClassActionTriggered(avt, pID.myPlayerNum);

            pID.ActionType();

            SoundManager.Instance.BeatPlay(resurrectSFX, 0f);
            // Plays the same sound twice, 0.05 apart.
            SoundManager.Instance.BeatPlay(resurrectSFX, 0.05f);

            //delete the resurrected player's old instance
            Persistence.SPAWNATTACH.BroadcastMessage("DeletePlayers", myNextResurrection.myPlayerNum, SendMessageOptions.DontRequireReceiver);


            //spawn player

            resurrectGo = CreatePlayers.Instance.SpawnPlayer(myNextResurrection.myPlayerNum, scr.avt, true, CreatePlayers.SpawnMode.resurrect);
            // The old instance is deleted first, so the resurrected number has one player object.
            // The messages follow in order, and ReviveStart on the new PlayerController puts it on
            // the ghost layer until ReviveDone has been called enough times.
            resurrectGo.SendMessage("EarlyStartGame", SendMessageOptions.DontRequireReceiver);
            resurrectGo.SendMessage("StartGame", SendMessageOptions.DontRequireReceiver);
            resurrectGo.SendMessage("ReviveStart", SendMessageOptions.DontRequireReceiver);

            //spawn effects
            transGo = PathologicalGames.PoolManager.Pools["Game"].Spawn(PoolHelper.Instance.resurrectFX.transform);

            Persistence.AddSpawn(transGo);

            transGo.position = resurrectGo.transform.position;
            // The effect is parented to the new player, so it follows that player.
            transGo.parent = resurrectGo.transform;

            //tell the boss about it
            if (BossController.Instance != null) { BossController.Instance.TellBossRevive(); }

            TriggerCooldown();
        }
        else
        {
            ResetCoolDown();
        }

    }
    
    void ClassPerkInits()
    {

    }

    public override void StartGame()
    {

        ClassPerkInits();
    }
    public override void LateAwake()
    {
        EnvironmentManager.Instance.ChangePlayerWeatherTo(EnvironmentManager.Type.faith, pID.myPlayerNum, avt);


    }
}

public class PlayerClassGamedev : PlayerClass
{
    int glitches;
    int glitchWave;
    GameObject glitchGO;

    string glitchesSFX = "GL1-004";

    string[] glitchy = new string[] { "GL1-004", "GL1-059", "GL1-070" };

    /// <summary>
    /// Works only while cooldownMode is active; each use glitches the screen, spawns a ghost wave
    /// and adds pID.availableClassDudes waves.
    /// </summary>
    public override void DoSmashed(People scr) //smashed something
    {

        if (dead) { return; }

        if (cooldownMode != CoolDown.active) { return; }

        pID.ActionType();



        glitches--;

        // Picks an index with GRND.Range over the glitchy array's length.
        SoundManager.Instance.BeatPlay(glitchy[GRND.Range(0, glitchy.Length)], 0f);

        //StatisticsManager EVENT
        StatisticsManager.ClassActionTriggered(avt, pID.myPlayerNum);

        pID.randomPlayer.SetLayer(0, MaterialProvider.Instance.glitchMat);
        Spawner.Instance.SpawnGhostWave();

        //GlitchHappen
        CameraGlitchHandler.Instance.StartGlitch(0.25f);

        glitchWave = Control.wave;
        Control.Instance.AddWaves(pID.availableClassDudes);

        TriggerCooldown();

        // Records the wave from before AddWaves ran.
        lastSmashWave = glitchWave;

    }

    void ClassPerkInits()
    {

    }

    public override void StartGame()
    {

        ClassPerkInits();
    }
    public override void LateAwake()
    {

        if (Control.Instance.mode == Control.State.startscreen)
        {
            // The glitch sound plays only on the start screen.
            SoundManager.Instance.BeatPlay(glitchy[GRND.Range(0, glitchy.Length)], 0f);
        }
        else
        {

        }

        EnvironmentManager.Instance.ChangePlayerWeatherTo(EnvironmentManager.Type.arcady, pID.myPlayerNum, avt);
    }
}

public class PlayerClassGlide : PlayerClass
{
    bool glideStart;

    float glidelength;
    float glideCounter;

    bool isStanding = true;

    
    //Code magic - make player glide after touching while jumping

    public override void JumpHeight()
    {
        // Glide begins once touchMode is jumping and the player has stopped rising (y velocity 0
        // or less), and ends on release, on landing, or when glideCounter passes glidelength. Each
        // frame of gliding multiplies the whole velocity by 0.35, so speed falls to 35% per frame.
        // The damping depends on frame rate.
        base.JumpHeight();

        if (myPlayerController.touchMode == PlayerController.TouchMode.jumping)
        {
            if (rb.velocity.y <= 0)
            {
                glideStart = true;
            }
        }
        
        if (myPlayerController.touchMode == PlayerController.TouchMode.released)
        {
            glideStart = false;
        }

        if (glideStart && !dead)
        {
            SetStandPose(false);

            glideCounter += Time.deltaTime;

            if (glideCounter > glidelength)
            {
                glideStart = false;
            }
            else
            {
                rb.velocity *= 0.35f;
            }
        }

        if (myPlayerController.onGround)
        {

            SetStandPose(true);

            glideCounter = 0f;
            glideStart = false;
        }


    }

    void ClassPerkInitsInGame()
    {

    }

    void ClassPerkInits()
    {
        // Glide time is 0.19 s per class member, so 3 members give 0.57 s.
        glidelength = pID.availableClassDudes * 0.19f;
    }


    void SetStandPose(bool pose)
    {
        // Returns early when the pose is unchanged, so SetPose runs only on changes. isStanding
        // starts true, so the first SetStandPose(true) does nothing.
        if (isStanding == pose) { return; }

        isStanding = pose;

        if (pID.poseManager != null)
        {
            if (pose)
            {
                pID.poseManager.SetPose(PlayerPose.Pose.stand);
            }
            else
            {
                pID.poseManager.SetPose(PlayerPose.Pose.glide);
            }
        }
    }

    public override void StartGame()
    {

    }
    public override void LateAwake()
    {

        SetStandPose(true);

        ClassPerkInits();
    }
}


/// <summary>
/// Only sets glitch-field weather; both perk methods do nothing.
/// </summary>
public class PlayerClassGlitchfield : PlayerClass
{
    void ClassPerkInitsInGame()
    {

    }

    void ClassPerkInits()
    {

        ClassPerkInitsInGame();
    }

    public override void StartGame()
    {

    }
    public override void LateAwake()
    {
        EnvironmentManager.Instance.ChangePlayerWeatherTo(EnvironmentManager.Type.glitchField, pID.myPlayerNum, avt);
    }
}

public class PlayerClassLawEnforcers : PlayerClass
{

    void ClassPerkInits()
    {
        // Sets the factor directly, so repeat calls give the same value: 1 member gives 0.9, 3
        // give 0.7, and 10 or more give 0 or less.
        Control.Instance.SpeedReductionFactor = 1f - pID.availableClassDudes * 0.1f;

        // The speed factor still applies on a continue spawn; only the action effect is skipped.
        if (pID.spawnMode == CreatePlayers.SpawnMode.continueSpawn) { return; }

        pID.ActionType(); //common super power to draw attention to the action.

    }

    public override void StartGame()
    {
        ClassPerkInits();
    }
    public override void LateAwake()
    {

        // Away from the start screen the perk is applied here; StartGame applies it as well.
        if (Control.Instance.mode != Control.State.startscreen)
        {
            ClassPerkInits();
        }

        EnvironmentManager.Instance.ChangePlayerWeatherTo(EnvironmentManager.Type.none, pID.myPlayerNum, avt);
    }
}

public class PlayerClassNaked : PlayerClass
{
    int waveskip;

    float jumpVelStore;

    void ClassPerkInitsInGame()
    {
    }

    void ClassPerkInits()
    {
        maxJumps = 2; //double jump

        // Scales the current jumpVelocity, so each call compounds: 1 member gives 0.75 of it, 5
        // give 0.95.
        jumpVelocity *= (0.75f + ((pID.availableClassDudes - 1) * 0.05f)); //jump stonger for more players


        ClassPerkInitsInGame();
    }

    public override void StartGame()
    {

    }
    public override void LateAwake()
    {
        EnvironmentManager.Instance.ChangePlayerWeatherTo(EnvironmentManager.Type.sandy, pID.myPlayerNum, avt);

        ClassPerkInits();
    }
}


public class PlayerClassSports : PlayerClass
{
    float higherJumpPercentage;
    Transform sportsTurnRoot;
    Tween tween;
    float lastYVel;
    public bool highestPointReached;
    float xLimit;
    bool limitReached;
    int perks;

    public Vector3 sportsJumpVelocity = Vector3.zero;
    public float forwardJumpFactor = -0.25f;

    float rootXLimit = 90f;

    Ease turnEase = Ease.Linear;


    void ClassPerkInits()
    {

        if (CHEATER.PADVELOCITY)
        {
            // Starts from the pad or original jump velocity each time, so the boost below does not
            // compound across calls.
            jumpVelocity = padJumpVelocity;
        }
        else
        {
            jumpVelocity = originalJumpVelocity;
        }


        higherJumpPercentage = pID.availableClassDudes * 1.5f;

        // Raises the jump by 1.5% per class member: with 2 members the y velocity becomes 1.03
        // times the base. The x part keeps whatever sportsJumpVelocity.x already holds.
        sportsJumpVelocity.y = jumpVelocity.y + higherJumpPercentage * (jumpVelocity.y / 100f);

        jumpVelocity = sportsJumpVelocity;

        // 4f forces float division: 1 member gives 99.375, 2 give 96.25, 4 give 90.
        xLimit = rootXLimit + (1f - pID.availableClassDudes / 4f) * 12.5f; //determine xlimit

    }


    void ClassPerkInitsInGame()
    {
        //lock the transformview

        rb.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;

        sportsJumpVelocity.x = forwardJumpFactor;
        jumpVelocity = sportsJumpVelocity;
    }

    public override void StartGame()
    {
        ClassPerkInitsInGame();
    }

    void LateUpdate()
    {

        // The salto starts once per airborne jump, when upward speed falls below 18.
        // highestPointReached clears when grounded or not jumping, arming the next jump.
        if (!myPlayerController.onGround && jumping)
        {
            if (rb.velocity.y < 18f)
            {

                if (!highestPointReached)
                {
                    highestPointReached = true;
                    //DOTween stuff
                    //Player sprite rotation


                    DoSalto();
                }
            }
        }
        else
        {
            highestPointReached = false;
        }


        if (!limitReached)
        {
            // Once the player moves past xLimit toward lower x, horizontal jump speed drops to
            // zero and X position freezes; nothing here clears limitReached, so this holds for the
            // rest of the player's life.
            if (transform.position.x < xLimit)
            {
                limitReached = true;
                jumpVelocity.x = 0f;
                rb.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationZ;
            }
        }

        lastYVel = rb.velocity.y;
    }

    void FindSportsTurnRoot()
    {
        // Takes the first transform named "sportsTurnRoot" in this object or its children; if none
        // exists the field stays null.
        Transform[] tos = GetComponentsInChildren<Transform>();

        foreach (Transform t in tos)
        {
            if (t.name == "sportsTurnRoot")
            {
                sportsTurnRoot = t;
                break;
            }
        }
    }

    public override void DoJump()
    {
        base.DoJump();

        //reset the rotation value
        sportsTurnRoot.transform.localEulerAngles = new Vector3(0, 0, 0);
    }

    void DoSalto()
    {

        if (sportsTurnRoot == null) { FindSportsTurnRoot(); }



        int random = GRND.Range(0, 2);

        // avt[1] picks the turn: 0 flips -360 degrees on X, 1 flips +360, 2 and 3 add -90; any
        // other value rotates nothing. LocalAxisAdd adds to the current rotation, and SetId(666)
        // tags the tweens in DOTween.
        switch (avt[1])
        {
            case (0):
                sportsTurnRoot.transform.DOLocalRotate(new Vector3(-360f, 0f, 0f), .3f, RotateMode.LocalAxisAdd).SetEase(turnEase).SetId(666);
                break;
            case (1):
                sportsTurnRoot.transform.DOLocalRotate(new Vector3(360f, 0f, 0f), .3f, RotateMode.LocalAxisAdd).SetEase(turnEase).SetId(666);
                break;
            case (2):
                sportsTurnRoot.transform.DOLocalRotate(new Vector3(-90f, 0f, 0f), .3f, RotateMode.LocalAxisAdd).SetEase(turnEase).SetId(666);
                break;
            case (3):
                sportsTurnRoot.transform.DOLocalRotate(new Vector3(-90f, 0f, 0f), .3f, RotateMode.LocalAxisAdd).SetEase(turnEase).SetId(666);
                break;
        }

    }

    public override void LateAwake()
    {

        // The root must be found before the rotation reset below. ClassPerkInits runs before
        // ClassPerkInitsInGame so the forward x is applied to the boosted y velocity.
        if (sportsTurnRoot == null) { FindSportsTurnRoot(); }
        ClassPerkInits();

        //reset the rotation value
        sportsTurnRoot.transform.localEulerAngles = new Vector3(0, 0, 0);


        if (Control.Instance.mode != Control.State.startscreen)
        {
            ClassPerkInitsInGame();
        }

        EnvironmentManager.Instance.ChangePlayerWeatherTo(EnvironmentManager.Type.none, pID.myPlayerNum, avt);
    }
}

public class PlayerClassSubculture : PlayerClass
{
    public override void LateAwake()
    {

        EnvironmentManager.Instance.ChangePlayerWeatherTo(EnvironmentManager.Type.none, pID.myPlayerNum, avt);

        //MUSIC
        if (Control.Instance.mode == Control.State.startscreen)
        {
            // Only the start screen changes the song.
            MusicManager.Instance.SetSong(MusicManager.Song.finefin);
        }
        else
        {

        }
    }
}


public class PlayerClassSuperheroes : PlayerClass
{
    int waveskip;

    void ClassPerkInits()
    {
        // A continue spawn skips the wave jump and effects.
        if (pID.spawnMode == CreatePlayers.SpawnMode.continueSpawn) { return; }


        // Jumps straight to wave waveskip; with 2 class members that is 9.
        Control.Instance.SetWave(waveskip);

        pID.ActionType();

        Spawner.Instance.SpawnGhostWave();
    }

    public override void StartGame()
    {
        ClassPerkInits();
    }
    public override void LateAwake()
    {
        EnvironmentManager.Instance.ChangePlayerWeatherTo(EnvironmentManager.Type.none, pID.myPlayerNum, avt);

        // Set before ClassPerkInits so both this call and the one from StartGame use it: 5 per
        // member minus 1.
        waveskip = pID.availableClassDudes * 5 - 1;

        if (Control.Instance.mode != Control.State.startscreen)
        {
            ClassPerkInits();
        }
    }
}

/// <summary>
/// Only sets sunny weather.
/// </summary>
public class PlayerClassTownfolks : PlayerClass
{
    public override void LateAwake()
    {
        EnvironmentManager.Instance.ChangePlayerWeatherTo(EnvironmentManager.Type.sunny, pID.myPlayerNum, avt);
    }
}


public class PlayerClassUndead : PlayerClass
{
    float higherJumpPercentage;
    Transform sportsTurnRoot;
    Tween tween;
    float lastYVel;
    public bool highestPointReached;
    float xLimit;
    bool limitReached;
    public int hitsTaken;
    int perks;

    GameObject go;

    Vector3 sportsJumpVelocity = Vector3.zero;
    float forwardJumpFactor = -0.25f;

    float rootXLimit = 90f;

    GameObject[] parts = new GameObject[4];


    /// <summary>
    /// While cooldown is active, each smash drops a large coin from the Assets pool 0.5 above the
    /// player, with a random rotation and parented to Persistence.SPAWNATTACH, then starts the
    /// cooldown.
    /// </summary>
    public override void DoSmashed(People scr) //smashed something
    {
        if (dead) { return; }

        if (destroyed) { return; }

        if (cooldownMode != CoolDown.active) { return; }

        pID.ActionType();

        go = PathologicalGames.PoolManager.Pools["Assets"].Spawn(PoolHelper.Instance.largeCoin).gameObject;

        Persistence.AddSpawn(go.transform);

        go.transform.eulerAngles = new Vector3(GRND.Range(-360, 360), GRND.Range(-360, 360), GRND.Range(-360, 360));

        go.transform.parent = Persistence.SPAWNATTACH;

        go.transform.position = transform.position + new Vector3(0, 0.5f, 0);


        //StatisticsManager EVENT
        StatisticsManager.ClassActionTriggered(avt, pID.myPlayerNum);

        TriggerCooldown();
    }

    void ClassPerkInits()
    {

    }


    void ClassPerkInitsInGame()
    {
    }

    public override void StartGame()
    {
        ClassPerkInitsInGame();
    }

    void LateUpdate()
    {
        if (!dead)
        {
        }

    }

    public override void LateAwake()
    {
        // Sets eerie weather; both perk methods are empty.
        EnvironmentManager.Instance.ChangePlayerWeatherTo(EnvironmentManager.Type.eerie, pID.myPlayerNum, avt);


        ClassPerkInits();

        if (Control.Instance.mode != Control.State.startscreen)
        {
            ClassPerkInitsInGame();
        }
    }
}
