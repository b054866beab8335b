using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Props and People inherit from this class.
/// 
/// Verey special class. This is called for spawned objects delayed by the controller in SubSpawner.cs.
/// </summary>
public class ObjectsClass : MonoBehaviour
{
    [HideInInspector]
    private string objectsSpawnString = string.Empty;

    /// <summary>
    /// the prop type registered with the collection on hit
    /// </summary>
    public PoolHelper.Prop myPropType;
    
    /// <summary>
    /// this is history, the starting object in the inspector
    /// </summary>
    public GameObject go;

    /// <summary>
    /// the box collider of a child, used by ActivateColliders()
    /// </summary>
    public Collider col;

    /// <summary>
    /// the collider added to ragdolled people or props
    /// to get an extended collider, like the props,
    /// so they can hit other objects
    /// </summary>
    public SphereCollider spherecol;

    /// <summary>
    /// keep the original (bounciness) physics material on the
    /// ragdolled objects
    /// </summary>
    public bool keepPhysicsMaterial = false;

    /// <summary>
    /// this is used to change the sounds to different pitches (ie diff. speed of playback)
    /// </summary>
    public float myPitch;
    
    /// <summary>
    /// the sound that is chosen to be played
    /// </summary>
    public string mySound;

    /// <summary>
    /// counter of FixedUpdate calls
    /// </summary>
    private int frames;
    
    /// <summary>
    /// yell names, to be used by SoundPlay()
    /// </summary>
    public string[] yells;
    
    /// <summary>
    /// bone names, to be used by SoundPlay()
    /// </summary>
    public string[] bones;
    
    /// <summary>
    /// This is used to find the children that have a BoxCollider.
    /// </summary>
    private BoxCollider boxCol;

    /// <summary>
    /// Was this object hit
    /// </summary>
    public bool dead = false; // this was oldCollided

    /// <summary>
    /// The life time counter.
    /// </summary>
    private float lifeTimeCount;

    /// <summary>
    /// The gameObject layer this object has been spawned with
    /// </summary>
    public int startlayer; // the layer this object had before it was hit

    /// <summary>
    /// Reference so we can find it in if checks in the callbacks {OnTriggerEnter etc.).
    /// Sadly you cannot prevent callbacks from executing while not all objects spawned.
    /// </summary>
    [HideInInspector]
    public SubSpawner subSpawner;

    /// <summary>
    /// the Rigidbody attached to this object
    /// </summary>
    public Rigidbody rb;

    /// <summary>
    /// a force vector to be added to the force of the car
    /// </summary>
    public Vector3 myforce;

    /// <summary>
    /// a List of their child objects, pole objects currently
    /// </summary>
    private Transform[] allChildren;

    /// <summary>
    /// Stores the last collided Collider.
    /// </summary>
    [HideInInspector]
    public Collider lastCollider;

    /// <summary>
    /// Stores the reference to the hit players PlayerIdentifier script/instance.
    /// </summary>
    [HideInInspector]
    public PlayerIdentifier hitPlayerID;

    public bool isSpawned;

    /// <summary>
    /// The chance of appearance function is used by this and 
    /// is set, of course by the spawner and especially by SubSpawner, the
    /// controller, spawing this object.
    /// It factors in the spawner chance setting by dice rolls.
    /// </summary>
    public float objectChanceOfAppearance;

    /// <summary>
    /// the group of props to pick from
    /// </summary>
    public PoolHelper.Prop[] propsGroup;

    public bool usePropsGroup = false;

    /// <summary>
    /// avatar script found on a child while initializing for pooling
    /// </summary>
    private RandomAvatarViz peeps;

    /// <summary>
    /// Which player index has hit this.
    /// </summary>
    public int hitPlayer;

    /// <summary>
    /// Called in Awake by Unity.
    /// 
    /// Initial setting of the object's capabilities
    /// and calls PostAwake().
    /// </summary>
    void Awake()
    {
        // Awake makes every object kinematic and gravity-free, so it stays in place on its lane
        // until BeenHit hands it to the physics engine.
        rb = this.GetComponent<Rigidbody>();
        rb.isKinematic = true;
        rb.useGravity = false;//this is default false anyways
        // The spawn layer is captured before anything touches it; OnSpawned restores this layer,
        // because BeenHit moves the object to layer 21.
        startlayer = this.gameObject.layer;
        PostAwake();
    }

    /// <summary>
    /// call asynchronously, stop Awake's execution time
    /// avoid function overhead
    /// </summary>
    public virtual void PostAwake()
    {
    }

    /// <summary>
    /// Called in the editor, for populating the spawner with 
    /// prefab references relative to their asset names.
    /// </summary>
    public void EditorReplaceWithPoolPrefabs()
    {
    }

    /// <summary>
    /// Despawn in place.
    /// </summary>
    public virtual void PropsDespawn()
    {
        // Objects that are not currently out of the pool return here, so calling this twice or on
        // a despawned object does nothing.
        if (!isSpawned)
            return;

        // The pool check keeps this from despawning something the "Assets" pool does not list as
        // spawned, for example after the FixedUpdate check already returned it.
        if (PathologicalGames.PoolManager.Pools["Assets"].IsSpawned(this.transform))
            PathologicalGames.PoolManager.Pools["Assets"].Despawn(this.transform);
    }

    /// <summary>
    /// Gets the sub spawner which has spawned this object.
    /// Intent to pass it to People.
    /// </summary>
    /// <returns>The sub spawner.</returns>
    public virtual SubSpawner GetSubSpawner()
    {
        return subSpawner;
    }

    /// <summary>
    /// Initialize the object for pooling
    /// Called by OnSpawned().
    /// </summary>
    public virtual void InitPooling()
    {
        // Every transform in the hierarchy, this one included, is moved to the "props" layer, and
        // any avatar script found on the way registers with its People parent.
        allChildren = this.GetComponentsInChildren<Transform>();
        foreach (Transform t in allChildren)
        {
            t.gameObject.layer = LayerMask.NameToLayer("props");
            peeps = t.GetComponent<RandomAvatarViz>();
            if (peeps != null)
            {
                peeps.InitPoolingRegister();
            }
        }//end foreach

        // A new SubSpawner is added to the parent on every call, so this method is meant to run
        // once per pooled instance; it needs a parent transform.
        subSpawner = this.transform.parent.gameObject.AddComponent<SubSpawner>();
        subSpawner.RegisterObject(this);
    }

    /// <summary>
    /// Called whenn the object is spawned.
    /// Initializes flags and settings here.
    /// </summary>
    public virtual void OnSpawned()
    {
        isSpawned = true;
        // Base pitch range is 0.5 to 2.0; People, Props and PropsBall overwrite it with 0.5 to 1.5
        // after calling this.
        myPitch = GRND.Range(0.5f, 2.0f);
        lastCollider = null;
        // A reused instance may come back from the pool still falling after a hit, so kinematic
        // and no gravity are set again before it is shown.
        rb.isKinematic = true;
        rb.useGravity = false;

        if (rb != null)
        {
            rb.interpolation = RigidbodyInterpolation.None;
        }
        // The object is activated before the layer, tag and flags are reset; ActivateColliders
        // then runs last and sets the layer to "props", replacing the startlayer set here.
        this.gameObject.SetActive(true);
        this.gameObject.layer = startlayer;
        this.gameObject.tag = "Untagged";
        dead = false;
        frames = 0;
        lifeTimeCount = 0f;

        // Turns the colliders back into triggers, undoing what BeenHit did to them.
        ActivateColliders();
    }

    /// <summary>
    /// Called by the pooling system when despawned.
    /// </summary>
    public virtual void OnDespawned()
    {
        // Colliders are reset here as well as in OnSpawned, so a pooled object never sits in the
        // pool with solid debris colliders.
        ActivateColliders();
        isSpawned = false;
    }

    /// <summary>
    /// Every tenth physics step, despawns objects that have fallen below the ground.
    /// </summary>
    private void FixedUpdate()
    {
        frames++;

        // The check runs on steps 1, 11, 21 and so on, one step in ten, to keep the pool lookup
        // out of every physics step.
        if (frames % 10 == 1)
        {
            // Anything below y = -4 has fallen out of the play area and is returned to the pool.
            if (this.transform.position.y < -4f &&
                PathologicalGames.PoolManager.Pools["Assets"].IsSpawned(this.transform))
            {
                PathologicalGames.PoolManager.Pools["Assets"].Despawn(this.transform);
            }
        }
    }
    /// <summary>
    /// Calls the been hit, passes through a probability check.
    /// </summary>
    /// <param name="chance">Chance probability check parameter.</param>
    public virtual void CallBeenHit(float chance)
    {
        // The roll stays below 1, so a chance of 1 always passes and a chance of 0 never does.
        if (GRND.Range(0.0f, 1.0f) < chance)
            BeenHit(boxCol);
    }

    /// <summary>
    /// Methods that should partially relay to PostBeenHit, when this has been hit,
    /// get ths done here (independent of PostBeenHit) if not at the last stages (Props - People) of inheritance.
    /// Only called if some collider explicitly calls the method.
    /// Either by direct call or by message send from child objects).
    /// </summary>
    /// <param name="col"></param>
    public virtual void BeenHit(Collider col)
    {
        // The dead flag makes a hit one-shot; later trigger calls or messages during the same life
        // are ignored until OnSpawned clears it.
        if (this.dead)
            return;

        this.dead = true;

        if (rb != null)
        {
            rb.interpolation = RigidbodyInterpolation.Interpolate;
        }

        // walk through the hierarchy, turn the children into debris
        allChildren = this.GetComponentsInChildren<Transform>();
        foreach (Transform t in allChildren)
        {
            if (t.GetComponent<Animator>())
                t.GetComponent<Animator>().enabled = false;
            // The field boxCol is reused here, so after this loop it holds the box collider of the
            // last child checked, and CallBeenHit passes that collider on.
            boxCol = t.GetComponent<BoxCollider>();

            if (boxCol != null)
            {
                // Trigger colliders are switched off so the debris collides solidly and can knock
                // into other objects on layer 21.
                boxCol.isTrigger = false;
                if (!keepPhysicsMaterial)
                {
                    boxCol.material = MaterialProvider.Instance.rubberMaterial;
                }
                boxCol.gameObject.layer = 21;
            }

            //the collider added to ragdolled people or props
            spherecol = t.GetComponent<SphereCollider>();

            if (spherecol != null)
            {
                spherecol.isTrigger = false;
                if (!keepPhysicsMaterial)
                {
                    spherecol.material = MaterialProvider.Instance.rubberMaterial;
                }
                spherecol.gameObject.layer = 21;
            }
        }

        // Physics starts only after every child collider has become solid, so the debris cannot
        // fall through the ground in between.
        rb.isKinematic = false;
        rb.useGravity = true;
        this.gameObject.layer = 21;

        // The object is detached from the spawner hierarchy so it can fly freely without moving
        // with its lane.
        this.transform.parent = Persistence.SPAWNATTACH;
        rb.constraints = RigidbodyConstraints.None;

        PostBeenHit(col);
    }

    /// <summary>
    /// Objects have been hit, add force or particles, set colors depending on control
    /// script setting.
    /// </summary>
    /// <param name="col"></param>
    public virtual void PostBeenHit(Collider col)
    {
        // Only a player's hit (OnTriggerEnter sets lastCollider) is credited; a hit through
        // CallBeenHit passes no player's collider and counts for player -1.
        hitPlayer = lastCollider != null ? col.gameObject.GetComponent<PlayerIdentifier>().myPlayerNum : -1;
        CollectionManager.Instance.RegisterCollection(myPropType, hitPlayer);

        Vector3 currentForce;
        // The force always points toward negative x, with only a small sideways part on z and
        // nothing on y. Example: (-1.2, 0, 0.3) times 1000 gives (-1200, 0, 300).
        currentForce = new Vector3(GRND.Range(-2f, -0.5f), 0f, GRND.Range(-0.5f, 0.5f));  // because of the 2D game style
        rb.AddForceAtPosition(currentForce * 1000f, this.transform.position);
    }

    /// <summary>
    /// Callback for detecting colliders.
    /// </summary>
    /// <param name="col">Col.</param>
    private void OnTriggerEnter(Collider col)
    {
        // Only objects tagged "Player" count, and the collider is stored first because the
        // subclasses check lastCollider to know the hit came from a player.
        if (col.gameObject.CompareTag("Player") && !dead)
        {
            lastCollider = col;
            BeenHit(col);
        }
    }

    /// <summary>
    /// Activates the colliders attached to child objects.
    /// </summary>
    public virtual void ActivateColliders()
    {
        this.gameObject.layer = LayerMask.NameToLayer("props");

        allChildren = this.GetComponentsInChildren<Transform>();
        foreach (Transform t in allChildren)
        {
            if (t.GetComponent<Animator>())
                t.GetComponent<Animator>().enabled = true;
            col = t.GetComponent<BoxCollider>();

            if (col != null)
            {
                col.enabled = true;
                col.isTrigger = true;
                // The startlayer value is overwritten right away by "props", so child colliders
                // always end up on "props".
                col.gameObject.layer = startlayer;
                col.gameObject.layer = LayerMask.NameToLayer("props");
            }

            spherecol = t.GetComponent<SphereCollider>();

            if (spherecol != null)
            {
                spherecol.enabled = true;
                spherecol.isTrigger = true;
                spherecol.gameObject.layer = startlayer;
                spherecol.gameObject.layer = LayerMask.NameToLayer("props");
            }
        }
    }

    /// <summary>
    /// Plays a random sound out of the given names.
    /// </summary>
    public virtual void SoundPlay(string[] mytypes, bool usePitch)
    {
        // The integer Range excludes the upper bound, so any index from 0 to Length-1 can come up;
        // an empty array cannot be used here.
        mySound = mytypes[GRND.Range(0, mytypes.Length)];

        // Without pitch the sound plays at normal speed, and myPitch stays at 1 until the next
        // OnSpawned.
        if (!usePitch)
            myPitch = 1f;

        SoundManager.Instance.BeatPlay(mySound, 0.0f, myPitch);
    }
}
