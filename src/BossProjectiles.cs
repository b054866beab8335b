/*
 * Drives a pooled projectile that flies at a fixed velocity. When it hits a "Player"-tagged object
 * it reverses toward the BossWeakpoint transform at 1.5 times its speed. When it hits the
 * "bossWeakpoint" tag it spawns an explosion, reports BossHit and despawns. Awake caches the body
 * and the starting speed, and OnSpawned resets the per-flight state on each reuse. FixedUpdate
 * rewrites the velocity every step and despawns the projectile once it leaves the play bounds.
 */
using System;
using UnityEngine;
using PathologicalGames;


public class BossProjectiles : MonoBehaviour
{
    Vector3 hitOffset = new Vector3(0, 0, 1);
    float speedFactor = 1f;
    Vector3 speed = new Vector3(25f, 0, 0);
    public Vector3 rotOffset = new Vector3(0, 90, 0);
    Vector3 angularVel = new Vector3(30, 0, 0);

    public float myPitch;
    public string mySound;
    public string[] yells;
    public string[] bones;
    Transform target;

    public Rigidbody rb;
    bool playerHit;

    Vector3 origSpeed;

    Transform trans;
    Transform mainTrans;

    Transform exploFX;

    public bool noRebound;

    Vector3 targetDirection;
    float speedDir;
    Vector3 rotVel;
    /// <summary>
    /// Runs once per instance; the speed captured in origSpeed is restored by OnSpawned, so each
    /// reuse starts from it.
    /// </summary>
    void Awake()
    {
        rb = GetComponent<Rigidbody>();
        rb.isKinematic = true;
        rb.useGravity = false;
        trans = transform;
        origSpeed = speed;
        mainTrans = Control.Instance.transform;
    }

    /// <summary>
    /// OnSpawned is used instead of Awake because this object is pooled.
    /// </summary>
    public virtual void OnSpawned()
    {
        // Clears the hit flag, speed factor and mirrored scale left by a previous flight, and
        // re-reads the return target on every spawn.
        target = BossWeakpoint.Instance.transform;
        // This pitch stays in use by SoundPlay unless a call passes usePitch as false.
        myPitch = GRND.Range(0.5f, 2f);
        rb.isKinematic = false;
        rb.useGravity = false;
        if (rb != null) rb.interpolation = RigidbodyInterpolation.Interpolate;
        gameObject.SetActive(true);
        playerHit = false;
        speedFactor = 1;
        transform.localScale = new Vector3(1, 1, 1);
        mainTrans = Control.Instance.transform;
        speed = origSpeed;
        rb.velocity = speed * speedFactor; //returns a good default speed
        rb.angularVelocity = angularVel;
        BroadcastMessage("DoSubSpawnerSubPooling", SendMessageOptions.DontRequireReceiver);

    }

    public virtual void OnDespawned()
    {
    }

    void DoDespawn()
    {
        // The IsSpawned guard skips the despawn once the instance is no longer spawned, as when
        // both bounds checks in FixedUpdate fire in the same step.
        if (PoolManager.Pools["Assets"].IsSpawned(transform)) PoolManager.Pools["Assets"].Despawn(transform);
    }

    public void ExplodeBossProjectiles()
    {

        // The explosion comes from the "Assets" pool under SPAWNATTACH and is registered with
        // Persistence.AddSpawn before the projectile itself despawns.
        exploFX = PathologicalGames.PoolManager.Pools["Assets"].Spawn(PoolHelper.Instance.bossProjectileExplosion.transform, Persistence.SPAWNATTACH);
        Persistence.AddSpawn(exploFX);
        exploFX.position = trans.position;
        DoDespawn();
    }

    public void StopBossSpawning()
    {
        ExplodeBossProjectiles();
    }

    private void FixedUpdate()
    {
        // Velocity is written every step, so physics forces do not build up on the projectile;
        // a noRebound projectile that has hit a player (gravity on) is left to fall.
        if (playerHit)//enemy hit by player
        {
            rb.velocity = targetDirection * speedDir * speedFactor;
            rb.angularVelocity = trans.right * angularVel.magnitude;
        }
        else if (!rb.useGravity)
        {
            rb.velocity = speed * speedFactor;
        }

        // Bounds are checked on one fixed step in ten: below y -2, more than 60 units past the
        // Control transform's x, or behind x -30.
        if (Persistence.TICKS % 10 == 1)
        {
            if (trans.position.y < -2) DoDespawn();
            if (trans.position.x > mainTrans.position.x + 60 || trans.position.x < -30) DoDespawn();
        }
    }

    void OnCollisionEnter(Collision col)
    {

        // The weakpoint test runs first, so it applies to reflected and noRebound projectiles
        // alike.
        if (col.gameObject.CompareTag("bossWeakpoint"))
        {
            ExplodeBossProjectiles();
            BossController.Instance.BossHit();
            return;
        }

        // A noRebound projectile never reverses; touching a player only turns gravity on, which
        // also stops FixedUpdate from setting its velocity.
        if (noRebound)
        {
            if (col.gameObject.CompareTag("Player"))
            {
                rb.isKinematic = false;
                rb.useGravity = true;
                return;
            }
            return;
        }

        // Checking playerHit limits the reversal to once per flight.
        if (col.gameObject.CompareTag("Player") && !playerHit)
        {
            playerHit = true;
            // Example: with speed (25,0,0), speedDir is 25, and the direction points from the
            // target to the projectile. The factor -1.5 turns that into 37.5 units/s toward the
            // target.
            speedFactor = -1.5f;
            transform.localScale = new Vector3(-1, 1, 1);
            speedDir = speed.magnitude;
            targetDirection = trans.position - target.position;
            targetDirection.Normalize();
            trans.LookAt(target.position + targetDirection);
            trans.Rotate(rotOffset, Space.Self);
            rb.velocity = targetDirection * speedDir * speedFactor;
            rotVel = rb.velocity;
            rotVel.Normalize();
            rb.angularVelocity = trans.right * angularVel.magnitude;

        }
    }


    public virtual void SoundPlay(string[] mytypes, bool usePitch)
    {
        mySound = mytypes[GRND.Range(0, mytypes.Length)];
        // Because myPitch itself is overwritten, later pitched calls also play at 1 until the next
        // OnSpawned.
        if (!usePitch) myPitch = 1;
        SoundManager.Instance.BeatPlay(mySound, 0, myPitch);

    }
}
