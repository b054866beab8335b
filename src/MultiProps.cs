/*
 * Breakable prop. On a hit, it registers the collection and plays a random yell at the pitch
 * chosen when it spawned. It then spawns debris from the "Game" pool and flings itself with a
 * random force at a random point.
 */
using UnityEngine;
using PathologicalGames;

public class MultiProps : ObjectsClass
{
    Transform transGo;
    public override void PostAwake()
    {
        yells = new string[] { "crash", "stab" };
    }

    public override void InitPooling()
    {
        base.InitPooling();
    }

    public override void OnSpawned()
    {
        base.OnSpawned();
        myPitch = GRND.Range(0.5f, 1.5f);
    }

    public override void PostBeenHit(Collider col)
    {
        if (lastCollider != null)
        {
            // The hitting player's number comes from its PlayerIdentifier. With no recorded
            // collider, the collection is registered with player -1.
            hitPlayer = col.gameObject.GetComponent<PlayerIdentifier>().myPlayerNum;
            lastCollider = null;
        }
        else hitPlayer = -1;
        CollectionManager.Instance.RegisterCollection(myPropType, hitPlayer);
        SoundPlay(yells, true);
        transGo = PathologicalGames.PoolManager.Pools["Game"].Spawn(PoolHelper.Instance.morePropsDebris.transform);
        Persistence.AddSpawn(transGo);
        transGo.parent = Persistence.SPAWNATTACH;
        transGo.position = transform.position + new Vector3(0, 1.5f, 0);
        // Reparenting under SPAWNATTACH means the prop no longer follows its former parent while
        // it flies.
        transform.parent = Persistence.SPAWNATTACH;
        // Force components span x -10 to -1, y -5 to 5 and z -2 to 2, times 400. The force is
        // applied up to 5.1 units off-centre on each axis, so the prop also spins.
        Vector3 forcePower = new Vector3(GRND.Range(-10, -1), GRND.Range(-5, 5), GRND.Range(-2, 2));
        float offsetRange = 5.1f;
        rb.AddForceAtPosition(forcePower * 400, transform.position + new Vector3(GRND.Range(-offsetRange , offsetRange), GRND.Range(-offsetRange, offsetRange), GRND.Range(-offsetRange, offsetRange)));
    }
}
