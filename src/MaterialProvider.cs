/*
 * Serves as a scene-wide holder of inspector-assigned physics materials, render materials,
 * prefabs, sprites, audio clips and avatar prefab lists, reached through the lazily found
 * Instance. On Awake it builds the static AVATARGROUPLIST, ordered so that casting an AVATARGROUPS
 * value to int gives the index of that group's list.
 */
using UnityEngine;
using System.Collections.Generic;

public class MaterialProvider : MonoBehaviour {
    private static MaterialProvider _instance;

    public PhysicMaterial bouncyMaterial;
    public PhysicMaterial rubberMaterial;
    public PhysicMaterial iceMaterial;
    public Material glitchMat;

    public GameObject TEST;

    public GameObject blood;
    public Material bloodMaterial;

    public Material avatarAtlas;
    public Material fuseFlickr;

    public GameObject newRibbonPrefab;
    public GameObject newRibbonDetailPrefab;

    public GameObject tutorialCoins;

    public Sprite pressedState;

    public Camera gameCam;
    public GameObject coinsMoving;

    public GameObject robotBoss;

    public Material cardMatAtlas;
    public Material cardMatAtlasGreyscale;
    public Material cardMatPalette;
    public Material cardMatPaletteGreyscale;

    public Material cardMatAtlasBlack;
    public Material cardMatPaletteBlack;

    public Sprite[] levels;

    /// <summary>
    /// Static, so it is shared across all MaterialProvider instances and rebuilt by each
    /// CreateAvatarList call.
    /// </summary>
    public static List<List<GameObject>> AVATARGROUPLIST;

    public List<GameObject> TOWNFOLKS;
    public List<GameObject> ALIENS;
    public List<GameObject> ARMY;
    public List<GameObject> FASHION;
    public List<GameObject> CATS;
    public List<GameObject> CONSTRUCTION;
    public List<GameObject> COSPLAY;
    public List<GameObject> CRAFTS;
    public List<GameObject> CURIOUS;
    public List<GameObject> FAITH;
    public List<GameObject> GAMEDEV;
    public List<GameObject> LAWENFORCEMENT;
    public List<GameObject> MADMAX;
    public List<GameObject> SPORTS;
    public List<GameObject> SUBCULTURE;
    public List<GameObject> SUPERHEROES;
    public List<GameObject> UNDEAD;
    public List<GameObject> COINDOUBLER;
    public List<GameObject> COINCHINKO;
    public List<GameObject> SPECIAL_UNLOCKS1;
    public List<GameObject> SPECIAL_UNLOCKS2;
    public List<GameObject> GLITCHFIELD;
    public List<GameObject> BROFORCE;
    public List<GameObject> MULTIMIX;
    public List<GameObject> GANGBEASTS;

    public AVATARGROUPS nameHelper;
    /// <summary>
    /// Order matters here, because each member's integer value is its index in AVATARGROUPLIST. A
    /// new group must go into both this enum and CreateAvatarList at the same position.
    /// </summary>
    public enum AVATARGROUPS
    {
        RANDOMWEIGHTED,
        TOWNFOLKS,
        ALIENS,
        ARMY,
        FASHION,
        CATS,
        CONSTRUCTION,
        COSPLAY,
        CRAFTS,
        CURIOUS,
        FAITH,
        GAMEDEV,
        LAWENFORCEMENT,
        MADMAX,
        SPORTS,
        SUBCULTURE,
        SUPERHEROES,
        UNDEAD,
        COINDOUBLER,
        COINCHINKO,
        SPECIAL_UNLOCKS1,
        SPECIAL_UNLOCKS2,
        GLITCHFIELD,
        BROFORCE,
        MULTIMIX,
        GANGBEASTS
    }

    public Sprite[] classIcons;
    public AudioClip[] engineSounds;

    public static MaterialProvider Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(MaterialProvider)) as MaterialProvider;
            }

            return _instance;
        }
    }


    void Awake()
    {
        // Goes through Instance, which resolves to whichever MaterialProvider FindObjectOfType
        // returns. With a single one in the scene, that is this component.
        Instance.CreateAvatarList();
    }

    public void CreateAvatarList()
    {
        AVATARGROUPLIST = new List<List<GameObject>>();
        // An empty placeholder fills index 0 so that RANDOMWEIGHTED, the enum's 0, lines up and
        // every named group lands at its own enum value. For example, AVATARGROUPLIST[1] is
        // TOWNFOLKS and AVATARGROUPLIST[25] is GANGBEASTS.
        List<GameObject> dummy = new List<GameObject>();
        AVATARGROUPLIST.Add(dummy);
        // The inspector lists are added as references, not copies, so later changes to those lists
        // show through AVATARGROUPLIST.
        AVATARGROUPLIST.Add(TOWNFOLKS);
        AVATARGROUPLIST.Add(ALIENS);
        AVATARGROUPLIST.Add(ARMY);
        AVATARGROUPLIST.Add(FASHION);
        AVATARGROUPLIST.Add(CATS);
        AVATARGROUPLIST.Add(CONSTRUCTION);
        AVATARGROUPLIST.Add(COSPLAY);
        AVATARGROUPLIST.Add(CRAFTS);
        AVATARGROUPLIST.Add(CURIOUS);
        AVATARGROUPLIST.Add(FAITH);
        AVATARGROUPLIST.Add(GAMEDEV);
        AVATARGROUPLIST.Add(LAWENFORCEMENT);
        AVATARGROUPLIST.Add(MADMAX);
        AVATARGROUPLIST.Add(SPORTS);
        AVATARGROUPLIST.Add(SUBCULTURE);
        AVATARGROUPLIST.Add(SUPERHEROES);
        AVATARGROUPLIST.Add(UNDEAD);
        AVATARGROUPLIST.Add(COINDOUBLER);
        AVATARGROUPLIST.Add(COINCHINKO);
        AVATARGROUPLIST.Add(SPECIAL_UNLOCKS1);
        AVATARGROUPLIST.Add(SPECIAL_UNLOCKS2);
        AVATARGROUPLIST.Add(GLITCHFIELD);
        AVATARGROUPLIST.Add(BROFORCE);
        AVATARGROUPLIST.Add(MULTIMIX);
        AVATARGROUPLIST.Add(GANGBEASTS);
    }
}
