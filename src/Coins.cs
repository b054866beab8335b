/*
 * Collectible prop. On a hit with a recorded collider, it registers the collection and notifies
 * the hitting player's PlayerIdentifier, then knocks itself away and plays a sound.
 */
using UnityEngine;
using PathologicalGames;

public class Coins : ObjectsClass
{

    public override void PostAwake()
    {
    }

    public override void InitPooling()
    {
        base.InitPooling();
    }

    public override void PostBeenHit(Collider col)
    {
        if (lastCollider != null)
        {
            hitPlayerID = col.gameObject.GetComponent<PlayerIdentifier>();
            hitPlayer = hitPlayerID.myPlayerNum;
            CollectionManager.Instance.RegisterCollection(myPropType, hitPlayerID.avt[0], hitPlayer);
            // Clearing lastCollider keeps a later hit from registering again until the collider is
            // recorded anew.
            lastCollider = null;
            hitPlayerID.PropHit(myPropType);
        }
        // The push is x in -2 to -0.5 and z in -0.5 to 0.5, scaled by 1000.
        myforce = new Vector3(GRND.Range(-2f, -0.5f), 0, GRND.Range(-0.5f, 0.5f));
        rb.AddForceAtPosition(myforce * 1000, transform.position);
        SoundManager.Instance.BeatPlay("stunt2", 0, 1);
    }
}
