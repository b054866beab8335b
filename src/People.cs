using UnityEngine;
using System;
using System.Linq;

/// <summary>
/// People class, derriving ObjectsClass.
/// </summary>
public class People : ObjectsClass
{
    private Transform transGo;
    public Color bloodColor;
    private Color startBloodColor;
    /// <summary>
    /// we are going to display this for the graphics cheat
    /// </summary>
    public int[] avt = new int[2];
    public int myNumber;
    [HideInInspector]
    public MaterialProvider.AVATARGROUPS myType;
    public float chanceOfAppearance;
    public int avatarSubNumber = -2;
    public Transform innerDude;
    public RandomAvatarViz randomAvaScript;

    private float forceFactor = 400.0f;
    private bool newColorSet = false;
    private CageController cageCont;
    private float rndFact = 5.1f;
    private RandomAvatarViz myAvatarScript;
    [HideInInspector]
    public MaterialProvider.AVATARGROUPS myAvatarGroupMode;
    private Vector3 myTempforce;

    /// <summary>
    /// Called in Awake, in base class.
    /// </summary>
    public override void PostAwake()
    {
        startBloodColor = bloodColor;

        // The child must be named "dudeInner"; without it the error is logged, and the next line
        // fails.
        innerDude = this.transform.FindChild("dudeInner");
        if (innerDude == null)
            Debug.LogError("INNDERDUD CANNOT BE NULL");

        randomAvaScript = innerDude.gameObject.GetComponent<RandomAvatarViz>();

        yells = new string[4]{
        "yell1",
        "yell2",
        "yell3",
        "yell4",
        };

        bones = new string[4]{
        "bone1",
        "bone2",
        "bone3",
        "bone4",
        };
    }

    /// <summary>
    /// Calls the base class function (ObjectsClass) and
    /// registers with the SubSpawner.
    /// </summary>
    public override void InitPooling()
    {
        base.InitPooling();
        // Runs after the base version, because subSpawner is only created there.
        subSpawner.RegisterPeople(this);
    }

    /// <summary>
    /// Registers the avatar script, used to communicate latest avatar data.
    /// </summary>
    /// <param name="rndAva">Random avatar script, script of some child object.</param>
    public void RegisterAvatarScript(RandomAvatarViz rndAva)
    {
        myAvatarScript = rndAva;
        myAvatarGroupMode = myAvatarScript.AvatarGroupMode;
        avatarSubNumber = myAvatarScript.avatarSubNumber;
    }

    /// <summary>
    /// Registers the cage, i.e. register a callable cage which is not manipulated already.
    /// </summary>
    /// <param name="cageController">The callable cage.</param>
    public void RegisterCage(CageController cageController)
    {
        cageCont = cageController;
        // Decage is called on the cage right when it is registered, so it begins released.
        cageCont.Decage();
    }

    /// <summary>
    /// Plays the Rebel Yell sound.
    /// </summary>
    public void RebelYell()
    {
        SoundPlay(yells, true);
    }

    /// <summary>
    /// Called by the pooling system when despawned.
    /// Releases the cage and despawns the avatar.
    /// </summary>
    public override void OnDespawned()
    {
        base.OnDespawned();
        // Releases the cage so the next person that registers it starts from a free cage.
        if (cageCont != null)
        {
            cageCont.Decage();
        }
        cageCont = null;
        // Sends to the whole inner hierarchy, so the avatar model goes back to the pool together
        // with its person.
        innerDude.BroadcastMessage("AvatarDespawn", SendMessageOptions.DontRequireReceiver);
    }
   
    /// <summary>
    /// Perform Tween here in the future.
    /// </summary>
    public void DoJump()
    {
        // nothing at all
    }

    /// <summary>
    /// This is called by this and from CarBrain.  UFO-Related actions.
    /// </summary>
    /// <param name="spawner"></param>
    public void SpawnAvatarChange(SubSpawner spawner)
    {
        subSpawner = spawner;
        randomAvaScript.AvatarGroupMode = subSpawner.peopleAvatarGroupMode;
        randomAvaScript.avatarSubNumber = subSpawner.peopleSubNumber;
        randomAvaScript.ChangeAvatar();
        chanceOfAppearance = subSpawner.chanceOfAppearance;

        // Only aliens ask their children to register a cage, which TryEncage needs.
        if (myType == MaterialProvider.AVATARGROUPS.ALIENS)
            this.BroadcastMessage("RegisterCallCage", this, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Swaps the back, called by RandomAvatarViz and certain spawn functions.
    /// </summary>
    /// <param name="newAva">New avatar.</param>
    /// <param name="newAvaInt">New avatar int array.</param>
    public void SwapBack(GameObject newAva, int[] newAvaInt)
    {
        newAva.transform.parent = innerDude.transform;
        newAva.transform.localPosition = Vector3.zero;

        // set the display avatar
        avt = new int[2];
        // The new array is replaced at once by the passed array, so avt now refers to the caller's
        // array and later ReceiveNumber or ReceiveType calls write into it.
        avt = newAvaInt;
    }

    /// <summary>
    /// Receives the number of the avatar (the array key which identifies the material).
    /// </summary>
    /// <param name="num">The array index / key of the avatar, used for retaining the avatar and display.</param>
    public void ReceiveNumber(int num)
    {
        myNumber = num;
        avt[1] = myNumber;
    }

    /// <summary>
    /// Overload which receives the type as int.
    /// </summary>
    /// <param name="avatarGroup">An index of the avatar group.</param>
    public void ReceiveIntType(int avatarGroup)
    {
        myType = (MaterialProvider.AVATARGROUPS)Enum.ToObject(typeof(MaterialProvider.AVATARGROUPS), avatarGroup);
        avt[0] = (int)myType;
    }

    /// <summary>
    /// Overload which receives the avatar group as the designated enum type. For code cross checks
    /// and safety and clarity in calling parameters.
    /// </summary>
    /// <param name="avatarGroup">An avatar group.</param>
    public void ReceiveType(MaterialProvider.AVATARGROUPS avatarGroup)
    {
        myType = avatarGroup;
        avt[0] = (int)myType;
    }

    /// <summary>
    /// Sets a blood color passed to it.  Blood pool color.
    /// </summary>
    /// <param name="col">Color.</param>
    public void NewBloodcolor(Color col)
    {
        bloodColor = col;
        newColorSet = true;
    }

    /// <summary>
    /// Called on spawned, from PathologicalGames namespace (our pooling system).
    /// 
    /// This method is notification only, does not pool, does not despawn.  Pass-through,
    /// everything governed by custom pooling.
    /// 
    /// Resets the flags and releases the cage.
    /// </summary>
    public override void OnSpawned()
    {
        base.OnSpawned();
        newColorSet = false;
        myPitch = GRND.Range(.5f, 1.5f);
        if (cageCont != null)
        {
            cageCont.Decage();
        }
        cageCont = null;
    }

    /// <summary>
    /// We overwrote a method overload of the base class implementation (SendMessage overload didn't work for this case)
    /// </summary>
    /// <param name="col">Col.</param>
    public override void PostBeenHit(Collider col)
    {
        // lastCollider is only set by OnTriggerEnter, so a missing one means the hit came from
        // CallBeenHit rather than from a player; such hits count for player -1.
        if (lastCollider != null)
        {
            hitPlayer = col.gameObject.GetComponent<PlayerIdentifier>().myPlayerNum;
            // The hitting player is told about the kill; receivers without a Smashed method are
            // ignored.
            lastCollider.gameObject.SendMessage("Smashed", this, SendMessageOptions.DontRequireReceiver);
            lastCollider = null;
        }
        else
        {
            // white, well its invalid, throw decision back to calling method
            hitPlayer = -1;
        }
        CollectionManager.Instance.RegisterCollection(myPropType, avt, hitPlayer);

        SoundPlay(yells, true);
        SoundPlay(bones, true);
        
        if (OptionsManager.bloodEnabled)
        {
            transGo = PathologicalGames.PoolManager.Pools["Game"].Spawn(PoolHelper.Instance.blood.transform);
            Persistence.AddSpawn(transGo);
            transGo.position = this.transform.position + new Vector3(0f, 1.5f, 0f);
            transGo.parent = Persistence.SPAWNATTACH;
            // Pooled blood keeps its last color, so it is reset to the original color before a
            // custom color may replace it.
            if (transGo.GetComponent<Renderer>().material.color != startBloodColor)
            {
                transGo.GetComponent<Renderer>().material.color = startBloodColor;
            }

            if (newColorSet)
            {
                transGo.GetComponent<Renderer>().material.color = bloodColor;
            }

            transGo = PathologicalGames.PoolManager.Pools["Game"].Spawn(PoolHelper.Instance.bones.transform);
            Persistence.AddSpawn(transGo);
            transGo.parent = Persistence.SPAWNATTACH;
            transGo.position = this.transform.position + new Vector3(0f, 1.5f, 0f);
            transGo.eulerAngles = transGo.eulerAngles + new Vector3(0f, GRND.Range(-170f, 170f), 0f);
            // Reparenting happens only when blood is on; BeenHit has already done the same, so
            // nothing changes when blood is off.
            this.transform.parent = Persistence.SPAWNATTACH;
        }

        rb.constraints = RigidbodyConstraints.None;

        // we add force right here in the overload method
        myTempforce = new Vector3(
            GRND.Range(-5.0f, 0.4f),
            GRND.Range(-5, 5), GRND.Range(-5, 5)); // sure they are on some belt or any base plane thing

            forceFactor = 400.0f;

        // sure they fly on power, wee, think of that!
        rb.AddForceAtPosition(myTempforce * forceFactor, this.transform.position + new Vector3(GRND.Range(-rndFact, rndFact), GRND.Range(-rndFact, rndFact), GRND.Range(-rndFact, rndFact)));
    }

    /// <summary>
    /// Tries to encage the person which is not (believe it) always an alien.
    /// </summary>
    /// <returns><c>true</c>, if encaging the object was tried, <c>false</c> otherwise.</returns>
    public bool TryEncage()
    {
      // Encaging needs both an alien and a registered cage; in that case the speed is cut to 55
      // percent.
      if (myType == MaterialProvider.AVATARGROUPS.ALIENS && cageCont != null)
      {
          cageCont.Encage();
          rb.velocity *= 0.55f;
          return true;
      }
      return false;
    }
}
