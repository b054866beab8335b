/*
 * Holds a coin rigidbody still under this object until it is dropped, then hands it to physics in
 * the pachinko scene with the velocity it had on the last tracked frame. DoUpdate runs every frame
 * and derives that velocity from the change in position. DropCoin reads it once on release, and
 * InitPachinko puts the coin back for another drop.
 */
using System.Runtime.CompilerServices;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class DropPachinkoCoin : MonoBehaviour
{
    private bool released;

    public Rigidbody coinRB;

    public GameObject pachinkoScene;

    private static DropPachinkoCoin _instance;

    public Vector3 FrameVelocity;

    public Vector3 PrevPosition;

    /// <summary>
    /// Lazily found singleton; the scene search runs again on each access for as long as no
    /// instance is found.
    /// </summary>
    public static DropPachinkoCoin Instance
    {
        get
        {
            if (DropPachinkoCoin._instance == null)
            {
                DropPachinkoCoin._instance = (UnityEngine.Object.FindObjectOfType(typeof(DropPachinkoCoin)) as DropPachinkoCoin);
            }
            return DropPachinkoCoin._instance;
        }
    }

    private void Awake()
    {
        this.InitPachinko();

    }

    public void InitPachinko()
    {
        // Kinematic and parented at local zero so the coin rides with this object until released;
        // clearing released lets DropCoin work again.
        this.coinRB.isKinematic = true;
        this.released = false;
        this.coinRB.transform.parent = transform;
        this.coinRB.transform.localPosition = Vector3.zero;
    }
    
    private void Update()
    {
        this.DoUpdate();
    }

    public void DropCoin()
    {
        // Calls after the first drop are ignored until InitPachinko resets the flag.
        if (this.released) return;
        this.coinRB.isKinematic = false;
        this.coinRB.transform.parent = pachinkoScene.transform;
        this.released = true;
        // Upward motion is discarded so the coin keeps only sideways and downward speed, e.g. (2,
        // 5, 0) becomes (2, 0, 0).
        if (FrameVelocity.y > 0)
        {
            FrameVelocity.y = 0;
        }
        coinRB.velocity = FrameVelocity;
        coinRB.gameObject.BroadcastMessage("RebelYell", SendMessageOptions.DontRequireReceiver);
    }

    public void DoUpdate()
    {
        // A zero PrevPosition counts as unset; seeding it with the current position makes the
        // first velocity zero instead of a jump from the origin.
        if (PrevPosition.magnitude == 0)
        {
            PrevPosition = coinRB.transform.position;
        }
        // Speed per second: a move of 0.1 units over a 0.02 s frame gives 5.
        Vector3 vel = (coinRB.transform.position - PrevPosition) / Time.deltaTime;
        if (FrameVelocity.magnitude == 0)
        {
            FrameVelocity = vel;
        }

        FrameVelocity = vel;

        // After release PrevPosition is frozen, so later values measure displacement from the
        // release point.
        if (!released)
        {
            PrevPosition = coinRB.transform.position;
        }
    }
}
