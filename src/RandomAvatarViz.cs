using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Random avatar viz - randomizes a group, known as avatar group and material combinations, e.g. 
/// heavy metal and a fan with black pants and a T-shirt and white socks
/// </summary>
public class RandomAvatarViz : MonoBehaviour
{
    /// <summary>
    /// Spawn mode enum - which group of avatars to spawn, either random, or a determined group
    /// </summary>
    public MaterialProvider.AVATARGROUPS AvatarGroupMode;
    
    /// <summary>
    /// The spawned avatar object
    /// </summary>
    public GameObject avatar;
    
    /// <summary>
    /// The ease, tweenng ease representation, to be refactored
    /// </summary>
    private Ease ease = Ease.OutBounce;

    /// <summary>
    /// At allocation time of the GameObject, if script is attached, false by default
    /// </summary>
    private bool initialized = false;

    /// <summary>
    /// the character number
    /// </summary>
    private int charaNum;
    
    /// <summary>
    /// The spawnAvatar - we swap for every spawn, but register the rendered
    /// </summary>
    private GameObject spawnAvatar;
    
    /// <summary>
    /// Temporary object ranges
    /// </summary>
    private List<GameObject> tmpRange;

    /// <summary>
    /// GameObject ranges
    /// </summary>
    private List<List<int>> avatarGroupRanges;

    /// <summary>
    /// int to memorize the avatarSubNumber, used for hard setting people to look whereever we like (cheats)
    /// </summary>
    private int lastAvatarSubNumber;

    /// <summary>
    /// The spawned subnumber for this script.
    /// </summary>
    private int spawnedSubNumber;

    /// <summary>
    /// The avatar int array, first index is, which group (the key of the group), second is which gam eobject from the 'group'
    /// </summary>
    public int[] myAVT = new int[2] { -2, -2 };

    /// <summary>
    /// the index of the avatar inside its group, -1 picks a random one
    /// </summary>
    [Range(-1, 16)]
    public int avatarSubNumber = -1;

    /// <summary>
    /// People component, which is on the parent object (legacy)
    /// </summary>
    private People people;
    
    /// <summary>
    /// our tween
    /// </summary>
    private Tween tween;

    /// <summary>
    /// next code scale the avatar back
    /// </summary>
    private Vector3 startScale;

    /// <summary>
    /// the renderer currently looked at by SetLayer()
    /// </summary>
    private Renderer rend;

    /// <summary>
    /// a list of all children and this including components
    /// </summary>
    private Transform[] allChildren;
    void Awake()
    {
        if (transform.childCount > 0)
        {
            // The loop goes backwards because removing a child shifts the indices of the later
            // children.
            for (int i = transform.childCount - 1; i >= 0; i--)
            {
                Persistence.SafePoolDestroy(transform.GetChild(i).gameObject);
            }
        }
    }

    /// <summary>
    /// We did not tag these as containers...
    /// </summary>
    public void AvatarDespawn()
    {
        // During cleanup nothing is despawned here.
        if(NavigationFunctions.CLEANUP)
        {
            return;
        }

        if (Application.isPlaying)
        {
            if (transform.childCount > 0)
            {
                for (int i = transform.childCount - 1; i >= 0; i--)
                {
                    // Children that are not pooled, such as editor instances, are only hidden
                    // rather than despawned.
                    if (PathologicalGames.PoolManager.Pools["Assets"].IsSpawned(transform.GetChild(i)))
                    { 
                        PathologicalGames.PoolManager.Pools["Assets"].Despawn(transform.GetChild(i));
                    }
                    else
                    {
                        transform.GetChild(i).gameObject.SetActive(false);
                    }
                }
            }
        }
        else
        {
            if (transform.childCount > 0)
            {
                for (int i = transform.childCount - 1; i >= 0; i--)
                {
                    // Outside play mode the pool is not used, so the children are destroyed
                    // immediately.
                    DestroyImmediate(transform.GetChild(i).gameObject);
                }
            }
        }
    }

    /// <summary>
    /// For making each object aware of which object initialized it for virtual delegation chain
    /// This is being called by SubSpawner, which has a 'reference' to People
    /// </summary>
    public void InitPoolingRegister()
    {
        people = transform.parent.GetComponent<People>();
        people.RegisterAvatarScript(this);
    }

    /// <summary>
    /// The most basic user interaction in Smashers (swap avatar).  AvatarGroup mode is already (and can be set validated)
    /// set by the avatarSubNumber when nothing is coming in
    /// </summary>
    public void ChangeAvatar()
    {
        AvatarDespawn();

        // we need the people for display/cross checking that these
        // people are "the same"
        people = transform.parent.GetComponent<People>();
        // Sets -2 as the "not yet chosen" marker before the new pick fills it in.
        myAVT = new int[] { -2, -2 };
        DoChangeAvatar();        
    }

    /// <summary>
    /// Helper for the interrelated randomizing process
    /// </summary>
    private void SpawnGate(Transform spawnTrans)
    {
        if (UnityEngine.Application.isPlaying)
        {
            // In play mode avatars come from the "Assets" pool; in the editor they are
            // instantiated from spawnAvatar, not from spawnTrans.
            avatar = PathologicalGames.PoolManager.Pools["Assets"].Spawn(spawnTrans).gameObject;
            Persistence.AddSpawn(avatar.transform);
        }
        else
        {
            avatar = UnityEngine.Object.Instantiate(spawnAvatar.gameObject);
            Debug.Log("avatar "+avatar+" "+avatar.name);
        }
    }

    /// <summary>
    /// This is how the randomizer works: in random mode an avatar is picked from the
    /// available randoms, otherwise from the selected group, either randomly or by
    /// avatarSubNumber. The avatar is spawned, attached and reported to People.
    /// </summary>
    public void DoChangeAvatar()
    {
            if (MaterialProvider.AVATARGROUPLIST == null)
            {
                MaterialProvider.Instance.CreateAvatarList();
            }

            if (CharacterClassData.Instance.AvailableRandoms == null)
            {
                Debug.Log("CharacterClassData.Instance.Init");
                CharacterClassData.Instance.Init();
            }

            if (AvatarGroupMode == MaterialProvider.AVATARGROUPS.RANDOMWEIGHTED)
            {
                // Index 0 of AvailableRandoms can never be picked, since the range starts at 1.
                int randomIndex = GRND.SeedRange(1, CharacterClassData.Instance.AvailableRandoms.Count);
                myAVT = CharacterClassData.Instance.AvailableRandoms[randomIndex];
                tmpRange = MaterialProvider.AVATARGROUPLIST[myAVT[0]];

                spawnAvatar = tmpRange[myAVT[1]];
                SpawnGate(spawnAvatar.transform);
                if (Application.isPlaying)
                {
                    people.ReceiveIntType(myAVT[0]);
                    people.ReceiveNumber(myAVT[1]);
                }
            }
            else
            {
                //check the sub-range for sizes
                tmpRange = MaterialProvider.AVATARGROUPLIST[(int)AvatarGroupMode];

                // A sub number larger than the group is clamped to its last entry. Example: 16
                // with 10 entries becomes 9.
                if (avatarSubNumber > tmpRange.Count - 1)
                {
                    avatarSubNumber = tmpRange.Count - 1;
                }

                // -1 means a random avatar from the whole group, 0 to Count-1.
                if (avatarSubNumber == -1)
                {
                    spawnedSubNumber = GRND.SeedRange(0, tmpRange.Count);
                    spawnAvatar = tmpRange[spawnedSubNumber];
                    SpawnGate(spawnAvatar.transform);
                }
                else
                {
                    spawnedSubNumber = avatarSubNumber;
                    spawnAvatar = tmpRange[avatarSubNumber];
                    SpawnGate(spawnAvatar.transform);
                }

                myAVT[0] = (int)AvatarGroupMode;
                myAVT[1] = spawnedSubNumber;

                // In the editor there is no People to report to.
                if (Application.isPlaying)
                {
                    people.ReceiveType(AvatarGroupMode);
                    people.ReceiveNumber(spawnedSubNumber);
                }

            }

            // The avatar is attached with zero rotation and position and unit scale, so pooled
            // avatars do not keep values from an earlier owner.
            avatar.transform.parent = transform;
            avatar.transform.localEulerAngles = Vector3.zero;
            avatar.transform.localPosition = Vector3.zero;
            avatar.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        SetLayer(0, MaterialProvider.Instance.avatarAtlas);
    }

    /// <summary>
    /// Helper for the interrelated randomizing process
    /// </summary>
    private void SetLayerOnly(int whichLayer)
    {
        SetLayer(whichLayer, MaterialProvider.Instance.avatarAtlas);
    }

    /// <summary>
    /// Sets the layer - a main operation.  Sets one layer to a new material and allocates the material
    /// </summary>
    /// <param name="whichLayer">Which layer.</param>
    /// <param name="mat">Mat.</param>
    private void SetLayer(int whichLayer, Material mat)
    {
        allChildren = this.GetComponentsInChildren<Transform>();
        foreach (Transform t in allChildren)
        {
			t.gameObject.layer = whichLayer;
            rend = t.GetComponent<Renderer>();

            if (rend != null)
            {
                // Only renderers using the avatar atlas are touched; sharedMaterial is read, as
                // rend.material would make a per-renderer copy that is never the atlas.
                if (rend.sharedMaterial == MaterialProvider.Instance.avatarAtlas)
                    rend.material = mat;
            }
        } //end foreach
    }
}
