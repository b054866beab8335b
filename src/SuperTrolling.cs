/*
 * Lets a dead player keep attacking in revenge mode by firing shells, bombs or balls from a launch
 * point behind the player. Update first raycasts to place that point. While the player is dead
 * during gameplay, it then counts time up to rndWait, arms a shot and shows the chosen weapon.
 * DoJump fires the shot through SpawnSuperTroll, which spawns a pooled projectile with a velocity
 * along the direction transform. shotFree is the flag shared between arming and firing, and the
 * waits come from the current game mode.
 */
using System;
using DG.Tweening;
using PathologicalGames;
using UnityEngine;

public class SuperTrolling : MonoBehaviour
{
    private int spawnType;

    private GameObject projectile;
    public Transform direction;
    public GameObject scores;

    public Transform touchArea;

    private Transform directionRoot;

    private PlayerClass playerClass;

    private Vector3 startPosition;

    public bool initialised;
    public float shellWaitCounter;
    public bool shotFree;
    public float rndWait;

    private Transform transGo;
    private PlayerController playerController;

    private void Start()
    {
        rndWait = Control.Instance.gameMode.initShellSpawnWait;
        playerClass = GetComponent<PlayerClass>();
        if (playerClass == null)
        {
            Debug.Log("playerClass = null. superTrolling Fixed in update ");
        }
        else
        {
            playerClass.superTrolling = this;
        }

        shell.SetActive(false);
        bomb.SetActive(false);
        ball.SetActive(false);
        if (shell == null)
        { Debug.Log("shell = null"); }
        if (bomb == null)
        { Debug.Log("bomb = null"); }
        if (ball == null)
        { Debug.Log("ball = null"); }
        scores.SetActive(false);
        directionRoot = direction.parent.transform;
        playerController = GetComponent<PlayerController>();
        if (playerController == null)
        {
            Debug.Log("playerController = null");
        }
    }

    public void EarlyStartGame()
    {
        rndWait = Control.Instance.gameMode.initShellSpawnWait;
    }

    public void HoopsQuickenRespawn()
    {
        // A short fixed wait of 0.3 s before the next shot is armed; EarlyStartGame restores the
        // mode's initial wait.
        rndWait = 0.3f;
    }

    /// <summary>
    /// Only colliders on the layers in this mask count for the start-position raycast.
    /// </summary>
    LayerMask layerMask = 512;

    public GameObject shell;
    public GameObject bomb;
    public GameObject ball;

    Ray ray;
    RaycastHit rayHitInfo;
    private void CheckStartPos()
    {
        // Casts up to 3 units behind the player; until it hits, Update retries every frame.
        if (Physics.Raycast(transform.position, -transform.forward, out rayHitInfo, 3f, layerMask))
        {
            initialised = true;
            // The aiming root and the touch area move under SPAWNATTACH, so they stay at the found
            // point instead of following the player.
            direction.parent.transform.parent = Persistence.SPAWNATTACH;

            startPosition = rayHitInfo.point;
            directionRoot.position = startPosition;

            touchArea.transform.parent = Persistence.SPAWNATTACH;
        }
    }
    private void SetRandomWait()
    {
        // Each armed shot draws the next wait from the game mode's minShellWait and maxShellWait.
        rndWait = GRND.Range(Control.Instance.gameMode.minShellWait, Control.Instance.gameMode.maxShellWait);
    }

    public void DoJump()
    {
        if (!Control.Instance.gameMode.revengeMode)
        {
            return;
        }
        if (Control.Instance.mode == Control.State.gameplay)
        {
            SpawnSuperTroll();
        }
    }

    public void RemoveSuperTroll()
    {
        // Disarms a pending shot. shellWaitCounter is not reset, so the next Update compares its
        // current value with rndWait again.
        shotFree = false;
    }

    private void SpawnSuperTroll()
    {
        // A shot fires once per arming: the flag and counter are cleared and the weapon visuals
        // hidden before the projectile spawns.
        if (shotFree)
        {
            shotFree = false;
            shellWaitCounter = 0f;
            shell.SetActive(false);
            bomb.SetActive(false);
            ball.SetActive(false);
            // The ball flies at 40 along direction.right. The third sound argument rises by 0.1
            // per player number, for example 0.9 for player 2. The early return skips the
            // shapeshift01 sound that the other two weapons use.
            if (spawnType == 3)
            {
                projectile = PoolManager.Pools["Game"].Spawn(PoolHelper.Instance.superBallProjectile.transform).gameObject;
                Persistence.AddSpawn(projectile.transform);
                projectile.GetComponent<TrollShell>().SetMyPlayerClass(playerClass);
                projectile.GetComponent<Rigidbody>().velocity = direction.right * 40f;
                projectile.transform.position = startPosition;
                projectile.transform.parent = Persistence.SPAWNATTACH;
                SoundManager.Instance.BeatPlay("jump003",0f,0.7f+(playerClass.pID.myPlayerNum*0.1f));
                return;
            }
            if (spawnType == 0)
            {
                projectile = PoolManager.Pools["Game"].Spawn(PoolHelper.Instance.superTrollProjectile.transform).gameObject;
                Persistence.AddSpawn(projectile.transform);
                projectile.GetComponent<TrollShell>().SetMyPlayerClass(playerClass);
                projectile.GetComponent<Rigidbody>().velocity = direction.right * 25f;
                projectile.transform.position = startPosition;
                projectile.transform.parent = Persistence.SPAWNATTACH;
                playerClass.SoundPlay("shapeshift01", true);
            }
            else
            {
                projectile = PoolManager.Pools["Game"].Spawn(PoolHelper.Instance.superBombProjectile.transform).gameObject;
                Persistence.AddSpawn(projectile.transform);
                projectile.GetComponent<TrollBomb>().SetMyPlayerClass(playerClass);
                // Bombs get 15 along direction.right minus 20 along direction.forward, while
                // shells fly straight at 25.
                projectile.GetComponent<Rigidbody>().velocity = direction.right * 15f - direction.forward * 20f;
                projectile.transform.position = startPosition;
                projectile.transform.parent = Persistence.SPAWNATTACH;
                playerClass.SoundPlay("shapeshift01", true);
            }
        }
    }
    public void KillAvatarControl()
    {

    }

    public void DeleteThisPlayer()
    {
        if (directionRoot != null)
        {
            // The root was moved out of the player's hierarchy in CheckStartPos, so it is
            // destroyed on its own here.
            Destroy(directionRoot.gameObject);
        }
    }
    private void ChooseYourWeapon()
    {
        // spawnType 0 is the shell, 1 the bomb and 3 the ball; SpawnSuperTroll treats any value
        // other than 0 and 3 as a bomb.
        if (Control.Instance.gameMode.basketball)
        {
            spawnType = 3;
            ball.SetActive(true);
        }
        else if (Control.Instance.gameMode.bombsAllowed)
        {
            if (GRND.Range(0, 3) < 2)
            {
                spawnType = 0;
                shell.SetActive(true);
            }
            else
            {
                spawnType = 1;
                bomb.SetActive(true);
            }
        }
        else
        {
            shell.SetActive(true);
            spawnType = 0;
        }
    }
    private void Update()
    {
        if(!initialised)
        {
            CheckStartPos();
        }
        if(!Control.Instance.gameMode.revengeMode)
        {
            return;
        }
        // When Start found no PlayerClass, the lookup is retried every frame, and the back
        // reference is set once it is found.
        if (playerClass == null)
        {
            playerClass = GetComponent<PlayerClass>();
            if (playerClass == null)
            {
                return;
            }
            playerClass.superTrolling = this;
        }
        // At game over the weapon visuals are hidden, but shotFree keeps its value.
        if (Control.Instance.mode == Control.State.gameover)
        {
            if (shell.activeSelf)
            {
                shell.SetActive(false);
            }
            if (bomb.activeSelf)
            {
                bomb.SetActive(false);
            }
            if (ball.activeSelf)
            {
                ball.SetActive(false);
            }
        }
        if (playerClass.dead && Control.Instance.mode == Control.State.gameplay)
        {
            if (!shotFree)
            {
                // Time accumulates only while no shot is armed; crossing rndWait arms a shot and
                // draws the next wait.
                shellWaitCounter += Time.deltaTime;
                if (shellWaitCounter > rndWait)
                {
                    SetRandomWait();
                    shotFree = true;
                    ChooseYourWeapon();
                }
            }
            else
            {
                // Under autopilot, an armed shot fires on frames where GRND.Range(0, 50) returns
                // 0.
                if (Persistence.AUTOPILOT && GRND.Range(0, 50) == 0 && playerClass != null && playerClass.autopilot)
                {
                    DoJump();
                }
            }
        }
    }
}
