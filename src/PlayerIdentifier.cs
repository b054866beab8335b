/*
 * Chooses, claims and shows the avatar for one player slot, and handles shapeshifting into other
 * characters. Player creation calls ReceivePlayerNum, whose GameStart picks a spawn-supplied,
 * saved or random avatar. Each choice ends in PrepareAvatar, which renders the model through the
 * RandomPlayerAvatar on the dudeInner child, can animate the old model out and the new one in, and
 * adds the class behaviour component. Characters come from a shared pool: UserAvatarsCount holds
 * the free copies of each UserAvatars entry, a claim decrements it, and borrowedAvt remembers the
 * claim so ChangeAvatar can give it back. Smashed, ShapeshiftSmashed and BackShift swap the shown
 * avatar, while originalAvt keeps the character to shift back to.
 */
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;
using DG.Tweening;
using System;

public class PlayerIdentifier : MonoBehaviour
{
	/// <summary>
	/// none means shapeshifting is off; ready means EnableShapeshift or BackShift armed it, so a
	/// smash can copy another character; swapped means the player currently shows a copied
	/// character.
	/// </summary>
	public enum ShapeShift
	{
		none,
		ready,
		swapped
	}

	public int myPlayerNum;
	/// <summary>
	/// Current avatar as {group, index within group}; RenderAvatar looks up
	/// MaterialProvider.AVATARGROUPLIST[avt[0]][avt[1]], and avt[0] also selects the entry in
	/// CharacterClassData.characterClasses.
	/// </summary>
	public int[] avt = new int[2];
	private List<GameObject> tmpRange;
	private Vector3 startScale;
	public GameObject avatar;
	private string swipeDir = "UP";
	public Ease childScale = Ease.OutSine;
	private Tween tween;
	private GameObject oldAvatar;
	private GameObject oldestAvatar;
	private DIYSelectionTween oldScript;
	private Ease ease = Ease.OutBounce;
	/// <summary>
	/// When true, PrepareAvatar moves the outgoing model to outAvatarAttach and tweens it away
	/// instead of despawning it; doAvatarIn likewise tweens the new model in. Both are raised on
	/// the start screen and by ChangeAvatar, and cleared by StartGame.
	/// </summary>
	public bool doAvatarOut;
	public bool doAvatarIn;
	private string lastSwipeDir = string.Empty;
	private int[] lastAvatar;
	public Transform innerDude;
	public RandomPlayerAvatar randomPlayer;
	private GameObject swapGo;
	private Transform swapTrans;
	private Transform transGo;
	public Vector3 labelStartPos;
	public GameObject classSkillIcon;
	public GameObject chargingIcon;
	public GameObject iconRoot;
	public GameObject skillLevel;
	private GameObject shapeShiftIndicator;
	public GameObject skill;
	/// <summary>
	/// Character to return to on BackShift; ResetAvatar copies avt into it, and the swap path
	/// leaves it untouched.
	/// </summary>
	private int[] originalAvt;
	public ShapeShift shiftStatus;
	public int availableClassDudes;
	public CharacterClassDataSet myClassSet;
	public int myShapeShiftLevel = -1;
	public PlayerController myPlayerController;
	public Transform localAttach;
	public GameObject voxelCharacter;
	/// <summary>
	/// Parent of outgoing models while they animate away; PrepareAvatar scans its children when the
	/// swipe direction reverses.
	/// </summary>
	public Transform outAvatarAttach;
	public int numberOfSpawns;
	/// <summary>
	/// Avatar passed in by ReceivePlayerNum; a first element of zero makes GameStart fall back to
	/// the saved character or a random one.
	/// </summary>
	private int[] spawnAvatar = new int[2];
	public int cooldownWavesLeft;
	/// <summary>
	/// The character whose free count this player decremented, so that ChangeAvatar can return it
	/// when switching.
	/// </summary>
	private int[] borrowedAvt = new int[2];
	public int swapWave = -1;
	private Transform[] allChildren;
	private Transform trns;
	private DIYSelectionTween DIYObject;
	private DG.Tweening.DOTweenAnimation DOTObject;
	private DG.Tweening.Tween TweenObject;
	private DG.Tweening.Sequence tweenSeqObject;
	private GameObject despawnCharacter;
	public GameObject currentAvatar;
	private DIYSelectionTween[] outChilds;
	public CharacterPoseManager poseManager;
	public CreatePlayers.SpawnMode spawnMode;
	public bool cooldown;
	private int lastSmashedTick;
	/// <summary>
	/// Together with lastSmashedTick, lets Smashed ignore a second call within the same
	/// Persistence.TICKS value and a repeat smash of the same People object.
	/// </summary>
	private int lastSmashed;
	private GameObject ptFX;
	private GameObject actionType;
	private string myActionText;
	/// <summary>
	/// Set by a shapeshift or by BackShift and cleared at the start of every Smashed; ActionType
	/// uses it to show a label even for classes without skill text.
	/// </summary>
	private bool shapeShiftAction;
	public PlayerClass plc;
    public string shapeshiftSFX = "shapeshift05";
    public void EnableShapeshift()
    {
        shiftStatus = ShapeShift.ready;
        // The level is the number of classes in the alien group, read when shapeshifting is
        // enabled.
        myShapeShiftLevel = CharacterClassData.Instance.ReturnClassCount((int)MaterialProvider.AVATARGROUPS.ALIENS);
    }
    public void GameStart()
    {
        randomPlayer = innerDude.GetComponent<RandomPlayerAvatar>();
        // A spawn-supplied avatar is used without touching the free counts.
        if (spawnAvatar[0] != 0)
        {
            avt = spawnAvatar;
            ResetAvatar();
            PrepareAvatar();
        }
        else if (Persistence.Instance.GetMyLastCharacter(myPlayerNum)[0] == 0)
        {
            RandomUserAvatar();
        }
        else
        {
            // The saved character is only claimed when its free count is above zero; otherwise a
            // random owned character is drawn, as when there is none saved.
            avt = Persistence.Instance.GetMyLastCharacter(myPlayerNum);
            borrowedAvt = new int[2];
            int idx = GetAvatarIndex(avt);
            if (idx == -1)
            {
                RandomUserAvatar();
            }
            else
            {
                if (CharacterClassData.Instance.UserAvatarsCount[idx] > 0)
                {
                    CharacterClassData.Instance.UserAvatarsCount[idx]--;
                    borrowedAvt[0] = avt[0];
                    borrowedAvt[1] = avt[1];
                    Persistence.Instance.SetLastCharacter(avt, myPlayerNum);
                    ResetAvatar();
                    PrepareAvatar();
                    // Returning here skips the start-screen flag setting at the end of the method.
                    return;
                }
                RandomUserAvatar();
            }
        }
        // The flags are raised after the first avatar has been prepared, so that first one appears
        // without the out and in animation.
        if (Control.Instance.mode == Control.State.startscreen)
        {
            doAvatarOut = true;
            doAvatarIn = true;
        }
    }

    public void DeleteThisPlayer()
    {
        if (randomPlayer != null)
        {
            // Despawns the whole RandomPlayerAvatar hierarchy and strips its tweens.
            TryDespawn(randomPlayer.gameObject);
        }
    }

    private void Awake()
    {
        shiftStatus = ShapeShift.none;
        innerDude = transform.FindChild("dudeInner");
        if (innerDude == null)
        {
            Debug.LogError("INNDERDUD CANNOT BE NULL");
        }
        labelStartPos = iconRoot.transform.localPosition;
    }
    private void Start()
    {
        plc = GetComponent<PlayerClass>();
        myPlayerController = GetComponent<PlayerController>();
    }
    public void StartGame()
    {
        KillInnerTween();
        doAvatarOut = false;
        doAvatarIn = false;
        // An entry tween from PrepareAvatar may have been killed while the model was still offset
        // by 10 or -30, so the inner model is put back at the origin.
        innerDude.localPosition = new Vector3(0f, 0f, 0f);
    }
    public void ChangePlayerToAvatar(int[] newAVT)
    {
        ChangeToAvatar(newAVT);
    }
    public void ChangeToAvatar(int[] newAVT)
    {
        if (gameObject.GetComponent<PlayerClass>() != null)
        {
            gameObject.GetComponent<PlayerClass>().KillAvatarControl();
        }
        avt = newAVT;
        randomPlayer.RenderAvatar(avt);
        numberOfSpawns++;
        // originalAvt refers to the same array as avt, not a copy. Unlike the selection paths,
        // this claims or releases no free count and runs no out or in animation.
        originalAvt = avt;
        AddClassScript();
    }
    public void Smashed(People scr)
    {
        shapeShiftAction = false;
        if (lastSmashedTick == Persistence.TICKS)
        {
            return;
        }
        if (lastSmashed == scr.gameObject.GetInstanceID())
        {
            return;
        }
        // A smash copies the victim only when shapeshifting is armed, the victim is not an alien,
        // and its group differs from the current avatar's group.
        if (shiftStatus == ShapeShift.ready)
        {
            if (scr.avt[0] != (int)MaterialProvider.AVATARGROUPS.ALIENS)
            {
                if (scr.avt[0] != avt[0])
                {
                    ShapeshiftSmashed(scr);
                }
            }
        }
        // The class component receives the smash whether or not a shapeshift happened.
        gameObject.SendMessage("DoBaseSmashed", scr, SendMessageOptions.DontRequireReceiver);
        lastSmashed = scr.gameObject.GetInstanceID();
        lastSmashedTick = Persistence.TICKS;
    }
    public void PropHit(PoolHelper.Prop myPropType)
    {
        plc.PropHit(myPropType);
    }
    public void ActionType()
    {
        // Label precedence is the class skill text by default, BACKSHIFT right after returning to
        // ready, and SHAPESHIFT while swapped into a class without skill text. SwapToAvt prepares
        // the new avatar first, so myClassSet is already the copied character's class here.
        myActionText = myClassSet.skillActionText;
        if (shiftStatus == ShapeShift.ready && shapeShiftAction)
        {
            myActionText = "BACKSHIFT";
        }
        if (shiftStatus == ShapeShift.swapped && myClassSet.skillActionText == string.Empty)
        {
            myActionText = "SHAPESHIFT";
        }
        // No label is shown when the class has no skill text and no shapeshift has just happened.
        if (myClassSet.skillActionText == string.Empty && !shapeShiftAction)
        {
            return;
        }
        // Each player keeps at most one label; an active previous one goes back to the pool first.
        if (actionType != null && actionType.activeSelf)
        {
            PoolManager.Pools["Assets"].Despawn(actionType.transform);
        }
        actionType = PoolManager.Pools["Assets"].Spawn(PoolHelper.Instance.skillActionType.transform, innerDude.transform.position, default(Quaternion), Persistence.SPAWNATTACH).gameObject;
        Persistence.AddSpawn(actionType.transform);

        float factor = 0.6f;
        // The vertical offset works out to myPlayerNum * 0.3; for example, player 2 is raised 0.6
        // units.
        actionType.transform.position += new Vector3(0f, myPlayerNum * factor - myPlayerNum * factor * 0.5f, 0f);
        actionType.gameObject.GetComponent<ActionTypeMover>().SetActionText(myActionText);
    }

    public void ShapeshiftSmashed(People scr)
    {
        StatisticsManager.ClassActionTriggered(avt, myPlayerNum);
        shapeShiftAction = true;
        shiftStatus = ShapeShift.swapped;
        gameObject.SendMessage("SetSkillLevel", SendMessageOptions.DontRequireReceiver);
        // The victim's displayed model is read only for its scale; SwapToAvt renders a fresh copy
        // of scr.avt.
        RandomAvatarViz otherScript = scr.innerDude.GetComponent<RandomAvatarViz>();
        SwapToAvt(otherScript.avatar.transform, scr.avt);
        swapWave = Control.wave;
    }
    public void BackShift()
    {
        shapeShiftAction = true;
        shiftStatus = ShapeShift.ready;
        // The scale source is the RandomAvatarViz model if innerDude has one, otherwise the
        // RandomPlayerAvatar model. With neither, no swap happens, although the status is already
        // ready.
        RandomAvatarViz viz = innerDude.GetComponent<RandomAvatarViz>();
        if (viz != null)
        {
            SwapToAvt(viz.avatar.transform, originalAvt);
        }
        else
        {
            RandomPlayerAvatar rnd = innerDude.GetComponent<RandomPlayerAvatar>();
            if (rnd != null)
            {
                SwapToAvt(rnd.avatar.transform, originalAvt);
            }
        }
    }

    private void SwapToAvt(Transform from, int[] swapAvt)
    {
        SoundManager.Instance.BeatPlay(shapeshiftSFX);
        ptFX = PoolManager.Pools["Game"].Spawn(PoolHelper.Instance.shapeShiftFX.transform).gameObject;

        Persistence.AddSpawn(ptFX.transform);
        
        ptFX.transform.parent = transform;
        ptFX.transform.localPosition = Vector3.zero;

        ptFX.transform.localEulerAngles  = new Vector3(-90f, -360f, -360f);
        // The indicator is spawned once and reused by later swaps while the reference stays set.
        if (shapeShiftIndicator == null)
        {
            shapeShiftIndicator = PoolManager.Pools["Game"].Spawn(PoolHelper.Instance.shapeShiftIndicator.transform).gameObject;
            Persistence.AddSpawn(shapeShiftIndicator.transform);
            shapeShiftIndicator.transform.parent = transform;
            shapeShiftIndicator.transform.localEulerAngles = Vector3.zero;
            shapeShiftIndicator.transform.localPosition = Vector3.zero;
        }
        Vector3 localScale = from.localScale;
        // All three axes take the x scale, which makes the source uniform before it is copied to
        // innerDude at the end.
        from.localScale = new Vector3(localScale.x, localScale.x, localScale.x);
        GetComponent<PlayerClass>().KillAvatarControl();
        // The values go into a new array, so later in-place writes to avt, as in ChangeAvatar,
        // cannot change scr.avt or originalAvt.
        avt = new int[2];
        avt[0] = swapAvt[0];
        avt[1] = swapAvt[1];
        // ResetAvatar is not called on this path, so shiftStatus and originalAvt survive the swap.
        PrepareAvatar();
        innerDude.transform.localScale = from.localScale;
        ActionType();
    }

    public void ReceivePlayerNum(int num, int[] spwnAvatar, CreatePlayers.SpawnMode spwnMode)
    {
        spawnMode = spwnMode;
        spawnAvatar = spwnAvatar;
        myPlayerNum = num;
        GameStart();
    }

    public void RemoveTWEENFrom(GameObject whichObject)
    {
        RemoveTWEENFrom(whichObject, false);
    }

    public void RemoveTWEENFrom(GameObject whichObject, bool doDespawn)
    {
        // GetComponentsInChildren includes whichObject itself, so the root is cleaned and, with
        // doDespawn, despawned as well.
        allChildren = whichObject.transform.GetComponentsInChildren<Transform>();
        foreach (Transform child in allChildren)
        {
            DOTObject = child.GetComponent<DOTweenAnimation>();
            if (DOTObject != null)
            {
                DOTObject.DOKill();
            }

            DIYObject = child.GetComponent<DIYSelectionTween>();
            despawnCharacter = child.gameObject;
            // IsSpawned guards each despawn, so a transform not currently spawned from the Assets
            // pool is skipped.
            if (doDespawn && PoolManager.Pools["Assets"].IsSpawned(despawnCharacter.transform))
            {
                PoolManager.Pools["Assets"].Despawn(despawnCharacter.transform);
            }
            child.transform.DOKill();

            if (DIYObject != null)
            {
                DIYObject.KillTweens();
                // The component is removed after its tweens are killed, so a later PrepareAvatar
                // on the same model starts clean.
                Destroy(DIYObject);
            }
        }
    }
    private void TryDespawn(GameObject gom)
    {
        if (gom != null)
        {
            RemoveTWEENFrom(gom, true);
        }
    }
    private void PrepareAvatar()
    {
        myClassSet = CharacterClassData.characterClasses[avt[0]];

        if (doAvatarOut)
        {
            // Without children there is no old model to animate out.
            if (innerDude.transform.childCount > 0)
            {
                oldAvatar = randomPlayer.avatar;
                oldAvatar.transform.parent = outAvatarAttach;
                oldScript = oldAvatar.AddComponent<DIYSelectionTween>();
                oldScript.Init(swipeDir, this);
            }
        }
        else
        {
            // Without the out animation the previous model is despawned at once; TryDespawn
            // ignores a null avatar.
            TryDespawn(randomPlayer.avatar);
        }
        currentAvatar = randomPlayer.RenderAvatar(avt);
        numberOfSpawns++;
        randomPlayer.avatar = currentAvatar;
        randomPlayer.avatar.transform.localPosition = new Vector3(0f, 0f, 0f);

        poseManager = currentAvatar.GetComponent<CharacterPoseManager>();



        if (doAvatarIn)
        {
            spawnMode = CreatePlayers.SpawnMode.selection;
            avatar = innerDude.gameObject;
            RemoveTWEENFrom(avatar);
            startScale = avatar.transform.localScale;
            // When the swipe reverses, outgoing models that are still animating are told to drop
            // the tweens of the other direction.
            if (lastSwipeDir != swipeDir)
            {
                outChilds = outAvatarAttach.GetComponentsInChildren<DIYSelectionTween>();
                foreach (DIYSelectionTween outChild in outChilds)
                {
                    outChild.KillOtherDirections(swipeDir);
                }
            }
            // The inner container is placed 10 units above (UP) or 30 below, then tweened back to
            // y = 0 over 0.5 s; both tweens carry id 666.
            if (swipeDir == "UP")
            {
                tween = avatar.transform.DOLocalMoveY(0f, 0.5f, false).SetEase(Ease.OutExpo).SetId(666);
                avatar.transform.localPosition = new Vector3(0f, 10f, 0f);
            }
            else
            {
                tween = avatar.transform.DOLocalMoveY(0f, 0.5f, false).SetEase(Ease.OutExpo).SetId(666);
                avatar.transform.localPosition = new Vector3(0f, -30, 0f);
            }
        }
        lastSwipeDir = swipeDir;
        AddClassScript();
        gameObject.GetComponent<PlayerClass>().PositionHelpers(1f);
        localAttach.transform.localPosition = iconRoot.transform.localPosition;
    }

    private void AddClassScript()
    {
        gameObject.AddComponent(Type.GetType(CharacterClassData.characterClasses[avt[0]].playerScript));
    }
    private void ResetAvatar()
    {
        shiftStatus = ShapeShift.none;
        originalAvt = new int[2];
        originalAvt[0] = avt[0];
        originalAvt[1] = avt[1];
    }

    public void RandomUserAvatar()
    {
        int[] tmpAvt = new int[2];
        borrowedAvt = new int[2];
        // A random start index is taken, then the search walks forward, wrapping, to the first
        // entry with a free copy. For example, with counts {1, 0, 0, 2} and a start of 1, entries
        // 1 and 2 are skipped and index 3 is claimed.
        int num = GRND.Range(0, CharacterClassData.Instance.UserAvatars.Count);
        tmpAvt = CharacterClassData.Instance.UserAvatars[num];

        int newNum = SearchForNextAvailableAvatar(tmpAvt, 0, 1);
        tmpAvt = CharacterClassData.Instance.UserAvatars[newNum];
        avt[0] = tmpAvt[0];
        avt[1] = tmpAvt[1];
        CharacterClassData.Instance.UserAvatarsCount[newNum]--;
        ResetAvatar();
        borrowedAvt[0] = avt[0];
        borrowedAvt[1] = avt[1];
        Persistence.Instance.SetLastCharacter(avt, myPlayerNum);
        PrepareAvatar();
    }
    private int GetAvatarIndex(int[] findAvt)
    {
        // Returns the first entry equal in both elements, or -1 when none matches.
        int foundIndex = -1;
        for (int i = 0; i < CharacterClassData.Instance.UserAvatars.Count; i++)
        {
            int[] tmpAvatar = CharacterClassData.Instance.UserAvatars[i];
            if (tmpAvatar[0] == findAvt[0] && tmpAvatar[1] == findAvt[1])
            {
                foundIndex = i;
                break;
            }
        }
        return foundIndex;
    }
    private int SearchForNextAvailableAvatar(int[] fromAvt, int offset, int dir)
    {
        // The search starts offset steps from fromAvt's index, moves by dir, wraps at both ends,
        // and returns the first index whose free count is above zero. searchStart is taken before
        // wrapping, and the walk stops on stepping back onto it. For example, with 4 entries,
        // fromAvt at 3 and offset = dir = 1, searchStart is 4; indices 0 to 3 are checked, the
        // next step gives 4, and -1 is returned when none is free.
        int searchNum = GetAvatarIndex(fromAvt);
        searchNum += offset;
        int searchStart = searchNum;
        for (int i = 0; i < CharacterClassData.Instance.UserAvatars.Count; i++)
        {
            if (searchNum >= CharacterClassData.Instance.UserAvatars.Count)
            {
                searchNum = 0;
            }
            if (searchNum < 0)
            {
                searchNum = CharacterClassData.Instance.UserAvatars.Count - 1;
            }
            if (CharacterClassData.Instance.UserAvatarsCount[searchNum] > 0)
            {
                return searchNum;
            }
            searchNum += dir;
            if (searchNum == searchStart)
            {
                Debug.Log("---------------------------");
                Debug.Log("ERROR EWRROORO EOROROOEOEOEO");
                Debug.Log("---------------------------");
                return -1;
            }
        }
        return -1;
    }

    private void KillInnerTween()
    {
        // Used by StartGame and ChangeAvatar to strip tweens from the RandomPlayerAvatar hierarchy
        // without despawning anything.
        if (randomPlayer != null)
        {
            RemoveTWEENFrom(randomPlayer.gameObject);
        }
    }

    public void ChangeAvatar(string dir)
    {
        if (Control.Instance.gameMode != null)
        {
            if (!Control.Instance.gameMode.allowCharacterChange)
            {
                return;
            }
        }
        if (Control.PLAYERS == CharacterClassData.Instance.totalCharacters)
        {
            return;
        }

        // Running tweens on the current model are stopped before the flags for the out and in
        // animation are raised.
        KillInnerTween();
        if (gameObject.GetComponent<PlayerClass>() != null)
        {
            gameObject.GetComponent<PlayerClass>().KillAvatarControl();
        }
        swipeDir = dir;
        doAvatarOut = true;
        doAvatarIn = true;
        int look;
        if (dir == "UP")
        {
            look = 1;
        }
        else
        {
            look = -1;
        }
        int[] tmpAvt;
        // Passing look as both offset and step starts at the neighbour in the swipe direction. The
        // current character is therefore checked last and is chosen again only when no other entry
        // has a free copy.
        int newNum = SearchForNextAvailableAvatar(avt, look, look);
        tmpAvt = CharacterClassData.Instance.UserAvatars[newNum];
        avt[0] = tmpAvt[0];
        avt[1] = tmpAvt[1];
        CharacterClassData.Instance.UserAvatarsCount[newNum]--;

        // Releases the previously borrowed slot after claiming the new one, so the old choice
        // becomes available to others; a spawn-supplied avatar borrowed none.
        int oldNum = GetAvatarIndex(borrowedAvt);
        if (oldNum != -1)
        {
            CharacterClassData.Instance.UserAvatarsCount[oldNum]++;
        }
        ResetAvatar();
        borrowedAvt = new int[2];
        borrowedAvt[0] = avt[0];
        borrowedAvt[1] = avt[1];
        Persistence.Instance.SetLastCharacter(avt, myPlayerNum);
        PrepareAvatar();
    }
}
