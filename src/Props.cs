using UnityEngine;
using System;
using System.Linq;

/// <summary>
/// This classes instances are spawned by Spawner.cs
/// They inherit ObjectsClass.cs which is a "dynamic" class.
/// </summary>
public class Props : ObjectsClass
{
    private Transform transGo;
    private PlayerIdentifier hitPID;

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
        base.OnSpawned();
		myPitch = GRND.Range(.5f, 1.5f);
    }

    /// <summary>
    /// We overwrote a method overload of the base class.
    /// Registers the hitting player, plays a crash sound, spawns debris
    /// and pushes the prop away.
    /// </summary>
    /// <param name="col">Col.</param>
    public override void PostBeenHit(Collider col)
    {
        // A hit without lastCollider (for example through CallBeenHit) is recorded for player -1.
        if (lastCollider != null)
        {
            hitPID = col.gameObject.GetComponent<PlayerIdentifier>();
            hitPlayer = hitPID.myPlayerNum;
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

        // spawn debris
        transGo = PathologicalGames.PoolManager.Pools["Game"].Spawn(PoolHelper.Instance.morePropsDebris.transform);
        Persistence.AddSpawn(transGo);
        transGo.parent = Persistence.SPAWNATTACH;
        transGo.position = this.transform.position + new Vector3(0f, 1.5f, 0f);
        this.transform.parent = Persistence.SPAWNATTACH;

        //we move them up
        Vector3 Force = new Vector3(GRND.Range(-10, -1), GRND.Range(-5, 5), GRND.Range(-2, 2)); // sure they are on some belt or any base plane thing
        float offsetRange = 5.1f;
        // Example: x = -5 gives -2000 on x, applied up to 5.1 units off center so the prop
        // tumbles.
        rb.AddForceAtPosition(Force * 400f, this.transform.position + new Vector3(GRND.Range(-offsetRange, offsetRange), GRND.Range(-offsetRange, offsetRange), GRND.Range(-offsetRange, offsetRange)));
    }
}
