using UnityEngine;
using System;
using System.Linq;

/// <summary>
/// This classes instances are spawned by Spawner.cs
/// They inherit ObjectsClass.cs which is a "dynamic" class.
/// 
/// These are bouncing balls...
/// </summary>
public class PropsBall : ObjectsClass
{
    private Transform transGo;

    /// <summary>
    /// set on navigation instance, not initially in the physics world!
    /// </summary>
    private bool dropped;

    /// <summary>
    /// Called by ObjectsClass.Awake(). Any non-special code, or leftovers from the period where
    /// Props had been a single class, until refactoring in 2013.
    /// </summary>
    public override void PostAwake()
    {
        yells = new string[2]{
        "crash",
        "stab",
        };
    }

    /// <summary>
    /// Calls the base class and that is important.
    /// </summary>
    public override void InitPooling()
    {
        base.InitPooling();
    }

    /// <summary>
    /// Called by the pooling system, flags are initiated, reset in OnSpawned of 
    /// ObjectsClass (base class).
    /// </summary>
    public override void OnSpawned()
    {
        // dropped is cleared before the base reset, so the ball can drop again on each new life.
        dropped = false;
        base.OnSpawned();
        myPitch = GRND.Range(.5f, 1.5f);
    }

    /// <summary>
    /// Caps the velocity and drops the ball once it has passed the spawner.
    /// </summary>
    void Update()
    {
        // how much velocity do we want?
        if (rb.velocity.magnitude > 60f)
        {
            // Speed is capped at 60 on every frame, also before a hit, keeping bounces from
            // escaping the play area.
            rb.velocity = rb.velocity.normalized * 60f;
        }

        if (dropped)
            return;

        // Once the ball moves past the spawner on x it is forced into a hit with chance 1; it has
        // no lastCollider then, so it counts for player -1.
        if (transform.position.x > Spawner.Instance.gameObject.transform.position.x)
        {
            dropped = true;
            CallBeenHit(1f);
        }
    }

    /// <summary>
    /// We overwrote a method overload of the base class.
    /// Registers the hitting player, plays a crash sound and spins the ball.
    /// </summary>
    /// <param name="col">Col.</param>
    public override void PostBeenHit(Collider col)
    {
        if (lastCollider != null)
        {
            hitPlayer = col.gameObject.GetComponent<PlayerIdentifier>().myPlayerNum;
            lastCollider = null;
        }
        else
        {
            // white, well its invalid, throw decision back to calling method
            hitPlayer = -1;
        }

        CollectionManager.Instance.RegisterCollection(myPropType, hitPlayer);

        // so some sounds for crash and shit.
        SoundPlay(yells, true);

        // press on
        this.transform.parent = Persistence.SPAWNATTACH;

        // this makes it spin
        Vector3 Force = new Vector3(GRND.Range(-10, -1), GRND.Range(1, 20), 0f);
        float spinRange = 20.1f;
        // Each axis gets a random spin of up to ±20.1.
        rb.angularVelocity = new Vector3(GRND.Range(-spinRange, spinRange), GRND.Range(-spinRange, spinRange), GRND.Range(-spinRange, spinRange));
    }
}
