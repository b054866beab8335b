/*
 * Builds and keeps the game's table of character classes. Each class is a CharacterClassDataSet
 * that IncrementClasses creates, DefineClasses fills in, and EvalPrefs loads from PlayerPrefs
 * under keys ending in the class's enum name. Init runs in a fixed order: a first-run purchase
 * check, a placeholder class 0, the defined classes, and then CountClassAvatars, which rebuilds
 * every list of owned, duplicate and unlockable characters from the per-class copy counts. The
 * unlock, remove and condition methods change a class's counts or flags, write them straight back
 * to PlayerPrefs, mark the class as needing a save, and mostly recount. Everywhere, a character is
 * addressed by a two-element array holding the class index and the character index.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;
using UnityEngine;

public class CharacterClassData : MonoBehaviour
{
    /// <summary>
    /// One copy-count array per class, at that class's index. Each entry is the same array object
    /// as the class's currentAvailability, so a change made through either one shows in both.
    /// </summary>
    public List<int[]> AvailableAvatars;
    /// <summary>
    /// For each class, how many of its characters are owned at least once. CountClassAvatars
    /// rebuilds it in class order, so index 0 is always the placeholder and holds 0.
    /// </summary>
    public List<int> AvatarClassCount;
    /// <summary>
    /// Characters a random pick may return: owned characters of classes not marked notInRandom,
    /// plus at most one locked entry per eligible class.
    /// </summary>
    public List<int[]> AvailableRandoms;
    /// <summary>
    /// Weighted pool of coin-unlockable characters, owned or not. A character with scarecityFactor
    /// 2 appears twice, so a uniform pick from this list chooses it twice as often as a factor-1
    /// character.
    /// </summary>
    public List<ObscuredInt[]> AvailableNextUnlocks;
    /// <summary>
    /// The same gate as AvailableNextUnlocks, but holds unowned characters only and each of them
    /// once.
    /// </summary>
    public List<ObscuredInt[]> AvailableNextUnlocksNoDupes;
    /// <summary>
    /// Unowned coin-unlockable characters, each repeated scarecityFactor times, as in
    /// AvailableNextUnlocks.
    /// </summary>
    public List<ObscuredInt[]> AvailableNextUnlocksNoDupesRareness;
    public List<ObscuredInt[]> AvailableDuplicates;
    public List<ObscuredInt[]> AvailablePachinkoUnlocks;
    /// <summary>
    /// Copy counts that run parallel to AvailableDuplicates, one entry per character owned more
    /// than once.
    /// </summary>
    public List<ObscuredInt> AvailableDuplicatesCount;
    /// <summary>
    /// Total spare copies across all characters, counting every copy beyond the first.
    /// </summary>
    public ObscuredInt AvailableDuplicatesAmount;

    /// <summary>
    /// UserAvatars and UserAvatarsCount are parallel lists: one owned character and its copy count
    /// at each index.
    /// </summary>
    public List<int[]> UserAvatars;
    public List<int> UserAvatarsCount = new List<int>();
    /// <summary>
    /// Holds one entry per owned copy, so a character with three copies appears three times.
    /// </summary>
    public List<int[]> AllUserAvatars;
    public CharacterClassDataSet newSet;
    /// <summary>
    /// Shared by every instance and cleared by InitClasses. A class's index in this list equals its
    /// classId.
    /// </summary>
    public static List<CharacterClassDataSet> characterClasses;
    /// <summary>
    /// Holds one UnlockModule component per class that names a lock suffix, and receives
    /// CharacterChange after each recount.
    /// </summary>
    public GameObject unlockManager;
    private static CharacterClassData _instance;
    /// <summary>
    /// Counts the EvalPrefs calls made so far, which equals the index of the class being loaded. It
    /// picks the enum name used as that class's PlayerPrefs suffix.
    /// </summary>
    private int nmb;
    /// <summary>
    /// Starts at -1 so that the first IncrementClasses call gives classId 0.
    /// </summary>
    private int classCount = -1;
    private MaterialProvider.AVATARGROUPS evl;
    private UnlockModule_Base umb;
    private Color overrideColor;
    private CharacterClassDataSet cSet;
    private int[] changeArray;
    private int fullClassCount;
    public int totalCharacters;
    public int totalUniqueCharacters;
    /// <summary>
    /// The value of totalCharacters before the latest recount. CountClassAvatars compares the two
    /// to spot lost copies.
    /// </summary>
    public int lastTotalCharacters;
    public int totalCompleteClasses;
    /// <summary>
    /// Index of the GREEDY BANKERS class, taken from nmb while that class is defined.
    /// </summary>
    public int coinDoublerClass;
    public int purchasedClasses;
    public int totalPossibleCharacters;

    /// <summary>
    /// Finds the component in the scene on first use and caches it. The result stays null while no
    /// CharacterClassData exists.
    /// </summary>
    public static CharacterClassData Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(CharacterClassData)) as CharacterClassData;
            }
            return _instance;
        }
    }


    void Awake()
    {
        Init();
        Debug.Log("skillActionText needs to be in TRANSLATION google Docs");
    }

    /// <summary>
    /// Runs IAPManager.CheckPurchases only while the "chickenjump" flag is unset. The flag is then
    /// set, so later starts on the same PlayerPrefs skip the check.
    /// </summary>
    void NewUserCheck()
    {
        if (!PlayerPrefsX.GetBool("chickenjump"))
        {
            PlayerPrefsX.SetBool("chickenjump", true);
            IAPManager.CheckPurchases();
        }

    }

    /// <summary>
    /// The order matters. The class lists must be rebuilt and loaded before CountClassAvatars reads
    /// AvailableAvatars and characterClasses, and the colour check runs last, once every set
    /// exists.
    /// </summary>
    public void Init()
    {
        NewUserCheck();
        InitClasses();
        DefineClasses();
        CountClassAvatars();
        ClassCardColors.Instance.CheckOverrideColors();

    }

    /// <summary>
    /// Creates fresh lists and defines class 0, a placeholder whose index the character loops in
    /// CountClassAvatars skip.
    /// </summary>
    void InitClasses()
    {

        AvailableAvatars = new List<int[]>();
        characterClasses = new List<CharacterClassDataSet>();
        IncrementClasses();
        newSet.prefsFileName = "ZERO";
        newSet.defaultAvailability = new int[4];
        newSet.currentAvailability = new int[4];
        // EvalPrefs replaces prefsFileName with the enum name for index 0. When nothing is stored,
        // the placeholder keeps four zero counts.
        EvalPrefs(newSet);
    }

    /// <summary>
    /// The order of the blocks fixes each class's index and PlayerPrefs suffix. Each block must run
    /// IncrementClasses, set fields, then call EvalPrefs exactly once, or classId, nmb and the
    /// AvailableAvatars index stop matching. On one Init this yields 26 classes, indices 0 to 25.
    /// </summary>
    void DefineClasses()
    {
        Debug.Log("NEED TO DEFINE SCARECITY OF CARDS. RARE, ULTRA ETC");
        IncrementClasses();
        newSet.className = "TOWN FOLKS";
        // On a fresh install the first two characters start owned once each. EvalPrefs uses this
        // array as the live count array when nothing is stored.
        newSet.defaultAvailability = new int[] { 1, 1, 0, 0 };
        newSet.cardInfo = "REGULAR TOWNFOLKS";
        newSet.canBeIAPurchased = false;
        newSet.detailInfo[0] = "THESE ARE THE PEOPLE LIVING IN CHICKEN. THE FESTIVAL WAS HELD HERE FOR THE FIRST TIME IN 1637";
        newSet.playerScript = "PlayerClassTownfolks";
        // EvalPrefs uses this value as the default for the stored setRewardTaken flag.
        newSet.claimedSetCompleteRewards = true;
        EvalPrefs(newSet);


        IncrementClasses();
        newSet.className = "STRANGE VISITORS";
        newSet.defaultAvailability = new int[4];
        newSet.cardInfo = "SHAPESHIFT";
        newSet.cardColor = new Color(0.39f, 0.773f, 1f, 1f);
        newSet.type = CharacterClassDataSet.CharacterClassType.skills;
        newSet.coolDownSkill = true;
        newSet.darkUntilUnlocked = true;
        newSet.skillActionText = "SHAPESHIFT!";
        newSet.initiallyLockedByCondition = true;
        newSet.lockCondition = "FIND THE VISITORS SHIP TO UNLOCK";
        newSet.playerScript = "PlayerClassAliens";
        // Per-character weights for the coin unlock pools in CountClassAvatars. Here characters 0
        // and 2 go into those pools twice and characters 1 and 3 once.
        newSet.scarecityFactor = new ObscuredInt[] { 2, 1, 2, 1 };
        newSet.classComment = new string[] { "CATCH PASSENGERS TO SHAPESHIFT" };
        newSet.collectionLockedComment = new string[] { "Your primitive technology cannot hold us!", "Brr Blp KR", "Blorp. Let us out!", "GJEK USKKL UHD", "We come in peace!" };
        // EvalPrefs adds a component named UnlockModule_ followed by this suffix to unlockManager
        // and initialises it with this class's index.
        newSet.lockConditionClassSuffix = "Aliens";

        EvalPrefs(newSet);

        IncrementClasses();
        newSet.className = "NATIONAL GUARD";
        newSet.defaultAvailability = new int[4];
        newSet.cardColor = new Color(0.993f, 0.372f, 0.372f, 1f);
        newSet.cardInfo = "HUNT DOWN ALIENS";
        newSet.darkUntilUnlocked = true;
        newSet.skillActionText = "TRAPPED!";
        newSet.initiallyLockedByCondition = true;
        newSet.lockCondition = "FIND THE VISITORS SHIP TO UNLOCK";
        newSet.type = CharacterClassDataSet.CharacterClassType.skills;
        newSet.scarecityFactor = new ObscuredInt[] { 1, 2, 2, 1 };
        newSet.playerScript = "PlayerClassArmy";
        newSet.classComment = new string[] { "WE CATCH ALIENS AND TRAP THEM", "We want to hunt these aliens!" };
        newSet.collectionLockedComment = new string[] { "FIND A WAY TO GET US OUT", "THE VISITORS WILL ARIVE SOON!", "Is this gonna be another bug hunt?", "Ready for action!", "Reporting for duty!" };
        newSet.lockConditionClassSuffix = "Army";
        newSet.coolDownSkill = true;


        EvalPrefs(newSet);

        IncrementClasses();
        newSet.className = "FASHION GEEKS";
        newSet.defaultAvailability = new int[4];
        newSet.scarecityFactor = new ObscuredInt[] { 4, 4, 4, 1 };
        newSet.cardInfo = "LOOK PRETTY SWELL";
        EvalPrefs(newSet);
        // This is set after EvalPrefs and still takes effect, because EvalPrefs does not read it
        // and newSet refers to this set until the next IncrementClasses.
        newSet.collectionLockedComment = new string[] { "Let us out, good-looking!", "HELP ME AND I RETWEET YOU" };

        IncrementClasses();
        newSet.className = "EXPENSIVE CATS";
        newSet.defaultAvailability = new int[4];
        newSet.characterNames = new string[] { "A Cat", "CAT-R-PILLAR", "FATCATCHUU", "A CUTE CAT" };
        newSet.classComment = new string[] { "PURR", "MEOW", "-hairball-" };
        newSet.scarecityFactor = new ObscuredInt[] { 1, 1, 1, 1 };
        // Both fields refer to the same array, so locked and unlocked cards draw from one set of
        // lines.
        newSet.collectionLockedComment = newSet.classComment;
        newSet.useNamesForClassname = true;
        newSet.alwaysUseClassComment = true;
        newSet.cardInfo = "SOMEHOW WEIRD";
        EvalPrefs(newSet);

        IncrementClasses();
        newSet.className = "WORKERS";
        newSet.defaultAvailability = new int[4];
        newSet.scarecityFactor = new ObscuredInt[] { 1, 2, 2, 2 };
        newSet.cardInfo = "WORK HARD";
        newSet.collectionLockedComment = new string[] { "Free us from this bourgeois trap!", "Hope lies in the proles!", "Work hard to let us out!" };
        EvalPrefs(newSet);

        IncrementClasses();
        newSet.className = "FANCY COSPLAY";
        newSet.defaultAvailability = new int[4];
        newSet.scarecityFactor = new ObscuredInt[] { 2, 2, 1, 2 };
        newSet.collectionLockedComment = new string[] { "We have to get to the convention!", "We need to finish our costumes!", "Unlock us, we're fancy!" };
        newSet.cardInfo = "SO PRETTY";
        EvalPrefs(newSet);

        IncrementClasses();
        newSet.className = "CAPED CRUSADERS";
        newSet.defaultAvailability = new int[4];
        newSet.scarecityFactor = new ObscuredInt[] { 1, 1, 1, 2 };
        newSet.cardInfo = "GLIDE A BIT";
        newSet.classComment = new string[] { "GLIDE AFTER THE JUMP" };
        newSet.type = CharacterClassDataSet.CharacterClassType.skills;
        newSet.coolDownSkill = false;
        newSet.hideSkillIconInGame = true;
        newSet.playerScript = "PlayerClassGlide";
        newSet.collectionLockedComment = new string[] { "WANNA GLIDE A BIT", "WE LAND LESS ROUGH", "FLY WITH US!" };
        EvalPrefs(newSet);

        IncrementClasses();
        newSet.className = "CURIOUS EXPEDITION";
        newSet.defaultAvailability = new int[4];
        newSet.scarecityFactor = new ObscuredInt[] { 1, 2, 2, 1 };
        newSet.cardInfo = "THEY LIKE THE COLD";
        newSet.collectionLockedComment = new string[] { "Let's explore together!", "Find us a way out of here!", "We have penguins!" };
        newSet.type = CharacterClassDataSet.CharacterClassType.enviro;
        newSet.playerScript = "PlayerClassDoglikes";
        EvalPrefs(newSet);

        IncrementClasses();
        newSet.className = "FAITH";
        newSet.defaultAvailability = new int[4];
        newSet.type = CharacterClassDataSet.CharacterClassType.skills;
        newSet.coolDownSkill = false;
        newSet.scarecityFactor = new ObscuredInt[] { 2, 1, 1, 2 };
        newSet.cardInfo = "RESURRECT OTHERS";
        newSet.darkUntilUnlocked = true;
        newSet.skillActionText = "REVIVE!";
        newSet.classComment = new string[] { "CATCH A PASSENGER TO REVIVE SOMEONE" };
        newSet.collectionLockedComment = new string[] { "Thou Shalt Let Us Out!", "The power compels you!", "Free us and we shall heal you!", "The rewards for freeing us are eternal!" };
        newSet.lockCondition = "USE CONTINUES TO UNLOCK";
        newSet.initiallyLockedByCondition = true;
        newSet.playerScript = "PlayerClassFaith";
        newSet.lockConditionClassSuffix = "Faith";
        EvalPrefs(newSet);

        IncrementClasses();
        newSet.className = "GAME DEVS";
        newSet.defaultAvailability = new int[4];
        newSet.scarecityFactor = new ObscuredInt[] { 2, 1, 1, 1 };
        newSet.type = CharacterClassDataSet.CharacterClassType.skills;
        newSet.coolDownSkill = false;
        newSet.cardInfo = "GLITCH SKIP WAVES";
        newSet.skillActionText = "GLITCH!";
        newSet.playerScript = "PlayerClassGamedev";
        newSet.classComment = new string[] { "CATCH A PASSENGER TO SKIP A WAVE", " Psst... We have cheat codes!", "Some rules can be bent, others can be broken!", "WE CAN SKIP WAVES" };
        newSet.collectionLockedComment = newSet.classComment;
        EvalPrefs(newSet);

        IncrementClasses();
        newSet.className = "LAW N ORDER";
        newSet.defaultAvailability = new int[4];
        newSet.scarecityFactor = new ObscuredInt[] { 2, 1, 2, 2 };
        newSet.type = CharacterClassDataSet.CharacterClassType.skills;
        newSet.cardInfo = "SLOW DOWN TRAFFIC";
        newSet.skillActionText = "SLOWDOWN!";
        newSet.hideSkillIconInGame = true;
        newSet.playerScript = "PlayerClassLawEnforcers";
        newSet.collectionLockedComment = new string[] { "I CAN SLOW DOWN TRAFFIC", " We're on the wrong side of the bars!", "You have the right to free me!", "I CAN SLOW DOWN TRAFFIC" };
        newSet.classComment = new string[] { "I CAN SLOW DOWN TRAFFIC", "WE HELP YOU WITH THE TRAFFIC" };
        EvalPrefs(newSet);

        IncrementClasses();
        newSet.className = "GLOBAL WARMING";
        newSet.defaultAvailability = new int[4];
        newSet.scarecityFactor = new ObscuredInt[] { 2, 1, 2, 1 };
        newSet.cardInfo = "2 WARM FOR US";
        newSet.type = CharacterClassDataSet.CharacterClassType.skills;
        newSet.coolDownSkill = false;
        newSet.skillActionText = "DOULE JUMP!";
        newSet.playerScript = "PlayerClassNaked";
        newSet.collectionLockedComment = new string[] { "GUESS WHAT - GLOBAL WARMING IS A THING", "It's too hot in here! ", "Free us! We need water!" };
        newSet.classComment = new string[] { "WE CAN DOUBLE JUMP", "JUMP 2 TIMES" };
        EvalPrefs(newSet);

        IncrementClasses();
        newSet.className = "SPORTY FOLKS";
        newSet.defaultAvailability = new int[4];
        newSet.type = CharacterClassDataSet.CharacterClassType.skills;
        newSet.scarecityFactor = new ObscuredInt[] { 2, 2, 1, 2 };
        newSet.hideSkillIconInGame = true;
        newSet.cardInfo = "JUMP HIGHER";
        newSet.classComment = new string[] { "WE CAN JUMP A BIT HIGHER", "We'll give you a gold medal!" };
        newSet.collectionLockedComment = new string[] { "WE CAN JUMP A BIT HIGHER", "We'll give you a gold medal!", "Free us for better jumps!" };
        newSet.playerScript = "PlayerClassSports";
        EvalPrefs(newSet);

        IncrementClasses();
        newSet.className = "TEEN REBELS";
        newSet.defaultAvailability = new int[4];
        newSet.scarecityFactor = new ObscuredInt[] { 2, 1, 2, 2 };
        newSet.cardInfo = "OPPOSE EVERYTHING";
        newSet.skillActionText = "MUSIC";
        newSet.playerScript = "PlayerClassSubculture";
        newSet.type = CharacterClassDataSet.CharacterClassType.music;
        newSet.collectionLockedComment = new string[] { "Stick it to the man and free us!", "Free us. Or don't. Whatever", "Smash the system! Get us out!", "I DON'T CARE!" };
        EvalPrefs(newSet);

        IncrementClasses();
        newSet.className = "SAVVY SCIENTISTS";
        newSet.defaultAvailability = new int[4];
        newSet.type = CharacterClassDataSet.CharacterClassType.skills;
        newSet.winnableViaCoinsPurchase = true;
        newSet.hideSkillIconInGame = true;
        newSet.cardInfo = "JUMP START";
        newSet.darkUntilUnlocked = true;
        newSet.scarecityFactor = new ObscuredInt[] { 1, 1, 1, 1 };
        // Per-character progress targets. A character passes its gate once its progress reaches
        // the target; for example, progress 7 passes target 5 but not target 10.
        newSet.individualConditionTargets = new ObscuredInt[] { 5, 10, 15, 20 };
        newSet.skillActionText = "FAST FORWARD";
        newSet.classComment = new string[] { "WITH US YOU CAN START AT HIGHER WAVES", "WE ARE THE PRO CLASS!", "WANT THE HIGHEST SCORE? TAKE US!" };
        newSet.collectionLockedComment = new string[] { "YOU NEED TO FREE US" };
        newSet.playerScript = "PlayerClassSuperheroes";
        newSet.lockConditionClassSuffix = "Superheroes";
        EvalPrefs(newSet);

        IncrementClasses();
        newSet.className = "JUMPING DEAD";
        newSet.defaultAvailability = new int[4];
        newSet.scarecityFactor = new ObscuredInt[] { 2, 1, 2, 1 };
        newSet.type = CharacterClassDataSet.CharacterClassType.skills;
        newSet.coolDownSkill = true;
        newSet.darkUntilUnlocked = true;
        newSet.cardInfo = "EAT PEOPLE FOR COINS";
        newSet.skillActionText = "COINED!";
        newSet.initiallyLockedByCondition = true;
        newSet.classComment = new string[] { "EAT A PASSENGER TO GET A COIN" };
        newSet.collectionLockedComment = new string[] { "Grr... Arrgh", "Braaaainz", "Freeeeee....Ussssss", "Unlock us, we don't bite!" };
        newSet.lockCondition = "CATCH PASSENGERS TO UNLOCK";
        newSet.playerScript = "PlayerClassUndead";
        newSet.lockConditionClassSuffix = "Undead";
        EvalPrefs(newSet);

        IncrementClasses();
        newSet.className = "GREEDY BANKERS";
        newSet.classNameLocked = "GREEDY BANKERS";
        newSet.cardInfo = "DOUBLE COINS";
        newSet.cardInfoLocked = newSet.cardInfo;
        newSet.NumOfCharacterInClass = 4;
        newSet.defaultAvailability = new int[4];
        newSet.type = CharacterClassDataSet.CharacterClassType.skills;
        newSet.coolDownSkill = true;
        // Keeps this class out of AvailableRandoms, both for owned and for locked characters.
        newSet.notInRandom = true;
        newSet.playerScript = "PlayerClassBankers";
        newSet.skillActionText = "DOUBLED!";
        newSet.classComment = new string[] { "We'll double your money!", "Wanna get rich quick?", "The rich don't deserve to be trapped!", "Let us out. We have money!", "  Ker-ching!" };
        newSet.collectionLockedComment = newSet.classComment;
        newSet.winnableViaCoinsPurchase = false;
        newSet.claimedSetCompleteRewards = true;
        newSet.hideSkillIconInGame = true;
        newSet.cardCharList = new string[] { "$", "$", "$", "$", "S", "S", "S", "S" };
        // nmb is read before EvalPrefs increments it, so it equals this class's index: 18 on a
        // single Init.
        coinDoublerClass = nmb;
        EvalPrefs(newSet);

        IncrementClasses();
        newSet.className = "COINCHINKO";
        newSet.defaultAvailability = new int[4];
        newSet.classColor = new Color(0.5f, 0.2f, 0f, 1f);
        newSet.cardColor = new Color(0.5f, 0.2f, 0f, 1f);
        newSet.cardInfo = "DROP TILL YOU STOP";
        newSet.lockCondition = "YOU CAN ONLY GET US FROM THE COINCHINKO";
        newSet.characterNames = new string[] { "CHERRY", "CUTE ROBOT", "DANCER", "THE MAYOR" };
        newSet.useNamesForClassname = true;
        newSet.initiallyLockedByCondition = true;
        newSet.winnableViaCoinsPurchase = false;
        newSet.playerScript = "PlayerClassCoinchinko";
        newSet.classComment = new string[] { "WIN US FROM THE COINCHINKO", "YOU NEED TO PLAY COINCHINKO", "WE ARE IN THE COINCHINKO" };
        newSet.collectionLockedComment = newSet.classComment;
        newSet.darkUntilUnlocked = true;
        newSet.notInRandom = true;
        newSet.canBeIAPurchased = false;
        // Unowned characters of this class are collected into AvailablePachinkoUnlocks.
        newSet.pachinkoUnlock = true;
        EvalPrefs(newSet);

        IncrementClasses();
        newSet.className = "SECRET UNLOCKS 1";
        newSet.defaultAvailability = new int[4];
        newSet.cardInfo = "ACHIEVEMENTS";
        newSet.type = CharacterClassDataSet.CharacterClassType.achievements;
        newSet.winnableViaCoinsPurchase = false;
        newSet.notInRandom = true;
        newSet.canBeIAPurchased = false;
        newSet.useNamesForClassname = false;
        newSet.darkUntilUnlocked = true;
        newSet.collectionLockedComment = new string[] { "Bet you can't free us!", "Unlocking us is a challenge!", "Are you up to the challenge?", "Oh, we are SOOOO secret.", "Shh... we're the secret unlocks" };
        newSet.lockConditionClassSuffix = "Specials1";
        newSet.cardCharList = new string[] { "S", "S", "S", "S", "S", "S", "S", "S" };
        newSet.individualConditionTargets = new ObscuredInt[] { 50, 250, 50, 5 };
        EvalPrefs(newSet);

        IncrementClasses();
        newSet.className = "SECRET UNLOCKS 2";
        newSet.defaultAvailability = new int[4];
        newSet.characterNames = new string[] { "CHICKEN SUIT ", "BOSS MASTER", "COINHEAD", "THE FLY" };
        newSet.cardInfo = "ACHIEVEMENTS";
        newSet.winnableViaCoinsPurchase = false;
        newSet.type = CharacterClassDataSet.CharacterClassType.achievements;
        newSet.notInRandom = true;
        newSet.canBeIAPurchased = false;
        newSet.useNamesForClassname = true;
        newSet.darkUntilUnlocked = true;
        newSet.lockConditionClassSuffix = "Specials2";
        newSet.cardCharList = new string[] { "S", "S", "S", "S", "S", "S", "S", "S" };
        newSet.collectionLockedComment = new string[] { "Bet you can't free us!", "Unlocking us is a challenge!", "Are you up to the challenge?", "Oh, we are SOOOO secret.", "Shh... we're the secret unlocks" };
        // CheckIndividualTargetCondition compares these with the stored progress values. A target
        // of 0 would mean no condition.
        newSet.individualConditionTargets = new ObscuredInt[] { 10000, 1, 50, 25 };
        EvalPrefs(newSet);

        IncrementClasses();
        newSet.className = "GLITCH FIELD";
        newSet.defaultAvailability = new int[4];
        newSet.scarecityFactor = new ObscuredInt[] { 1, 2, 1, 1 };
        newSet.cardInfo = "DOING IT OLDSCHOOL";
        newSet.lockCondition = "SOMETHING SOMETHING VIDEOGAME";
        newSet.initiallyLockedByCondition = true;
        newSet.lockConditionClassSuffix = "Glitchfield";
        newSet.playerScript = "PlayerClassGlitchfield";
        newSet.winnableViaCoinsPurchase = true;
        newSet.darkUntilUnlocked = true;
        newSet.type = CharacterClassDataSet.CharacterClassType.enviro;
        newSet.classComment = new string[] { "Our GAME IS A BIT DIFFERENT" };
        newSet.collectionLockedComment = new string[] { "Wakka Wakka", "UUDDLRLRBA START!", "Ridiculous Glitching!", "No school like the old school!" };
        EvalPrefs(newSet);

        IncrementClasses();
        newSet.className = "BRO FORCE";
        newSet.NumOfCharacterInClass = 4;
        newSet.defaultAvailability = new int[4];
        newSet.characterNames = new string[] { "ELLEN BROLEY", "MOOK", "RAMBRO", "SATAN" };
        newSet.cardInfo = "ACHIEVEMENTS";
        newSet.notInRandom = true;
        newSet.useNamesForClassname = true;
        newSet.type = CharacterClassDataSet.CharacterClassType.achievements;
        newSet.darkUntilUnlocked = true;
        newSet.lockConditionClassSuffix = "Broforce";
        newSet.cardCharList = new string[] { "S", "S", "S", "S", "S", "S", "S", "S" };
        newSet.collectionLockedComment = new string[] { "Bet you can't free us!", "Unlocking us is a challenge!", "Are you up to the challenge?", "Oh, we are SOOOO secret.", "Shh... we're the secret unlocks" };
        newSet.winnableViaCoinsPurchase = false;
        newSet.individualConditionTargets = new ObscuredInt[] { 50, 50, 150, 500 };
        newSet.canBeIAPurchased = false;
        EvalPrefs(newSet);

        IncrementClasses();
        newSet.className = "MULTI PLAYERS";
        newSet.NumOfCharacterInClass = 4;
        newSet.defaultAvailability = new int[4];
        newSet.characterNames = new string[] { "IBB", "OBB", "ALLEY FIGHTER", "ALLEY FIGHTER" };
        newSet.cardInfo = "ACHIEVEMENTS";
        newSet.notInRandom = true;
        newSet.useNamesForClassname = true;
        newSet.type = CharacterClassDataSet.CharacterClassType.achievements;
        newSet.darkUntilUnlocked = true;
        newSet.lockConditionClassSuffix = "Multiplayers";
        newSet.cardCharList = new string[] { "S", "S", "S", "S", "S", "S", "S", "S" };
        newSet.collectionLockedComment = new string[] { "Bet you can't free us!", "Unlocking us is a challenge!", "Are you up to the challenge?", "Oh, we are SOOOO secret.", "Shh... we're the secret unlocks" };
        newSet.winnableViaCoinsPurchase = false;
        newSet.individualConditionTargets = new ObscuredInt[] { 30, 40, 20, 40 };
        newSet.canBeIAPurchased = false;
        EvalPrefs(newSet);

        IncrementClasses();
        newSet.className = "GANG BEASTS";
        newSet.NumOfCharacterInClass = 4;
        newSet.defaultAvailability = new int[4];
        newSet.cardInfo = "ACHIEVEMENTS";
        newSet.notInRandom = true;
        newSet.useNamesForClassname = false;
        newSet.type = CharacterClassDataSet.CharacterClassType.achievements;
        newSet.darkUntilUnlocked = true;
        newSet.cardCharList = new string[] { "S", "S", "S", "S", "S", "S", "S", "S" };
        newSet.winnableViaCoinsPurchase = false;
        newSet.lockConditionClassSuffix = "Gangbeasts";
        newSet.individualConditionTargets = new ObscuredInt[] { 50, 20, 15, 60 };
        newSet.collectionLockedComment = new string[] { "Bet you can't free us!", "Unlocking us is a challenge!", "Are you up to the challenge?", "Oh, we are SOOOO secret.", "Shh... we're the secret unlocks" };
        newSet.canBeIAPurchased = false;
        EvalPrefs(newSet);
    }

    /// <summary>
    /// Marks the class as changed and stores the flag. The key text must match the one EvalPrefs
    /// reads, or the stored flag would not be found.
    /// </summary>
    public void ClassSaveRequired(int whichClass)
    {
        CharacterClassDataSet set = characterClasses[whichClass];
        set.saveRequired = true;
        PlayerPrefsX.SetBool("saveRequried" + set.prefsFileName, set.saveRequired);
    }

    /// <summary>
    /// Points the class's AvailableAvatars entry back at its current count array.
    /// </summary>
    public void LoadCheckAvailableAvatars(int whichClass)
    {
        CharacterClassDataSet set = characterClasses[whichClass];
        AvailableAvatars[whichClass] = set.currentAvailability;
    }


    /// <summary>
    /// classDude is the class index followed by the character index. The method adds one copy,
    /// clears the condition lock, and sets the character's progress to its own target so the gate
    /// check passes. The count array is stored after the optional recount, so a caller that unlocks
    /// several characters can pass false and recount once at the end.
    /// </summary>
    public void UnlockCharacter(ObscuredInt[] classDude, bool doCountClass)
    {

        int whichClass = classDude[0];
        int[] whichDudeMin = { whichClass, classDude[1] };
        CharacterClassDataSet set = characterClasses[whichClass];
        set.currentAvailability[classDude[1]] += 1;
        AvailableAvatars[whichClass] = set.currentAvailability;
        ConditionUnlockClass(whichClass);
        // Example: a SAVVY SCIENTISTS character at index 2 gets progress 15, which equals its
        // target of 15.
        SetIndividualTargetConditionValues(set.individualConditionTargets[classDude[1]], whichDudeMin);
        if (doCountClass)
        {
            CountClassAvatars();
        }
        PlayerPrefsX.SetIntArray("currentAvailability" + set.prefsFileName, set.currentAvailability);
        ClassSaveRequired(whichClass);
    }

    /// <summary>
    /// Removes one copy only when at least one is owned. At zero copies nothing is changed, stored
    /// or recounted.
    /// </summary>
    public void RemoveCharacter(ObscuredInt[] classDude)
    {
        int whichClass = classDude[0];
        CharacterClassDataSet set = characterClasses[whichClass];
        if ((set.currentAvailability[classDude[1]] - 1) >= 0)
        {
            set.currentAvailability[classDude[1]] -= 1;
            AvailableAvatars[whichClass] = set.currentAvailability;
            PlayerPrefsX.SetIntArray("currentAvailability" + set.prefsFileName, set.currentAvailability);
            ClassSaveRequired(whichClass);
            CountClassAvatars();
        }
    }

    /// <summary>
    /// The other branch unlocks one copy through UnlockCharacter, which recounts, then clears the
    /// class lock and sets the character's progress to its target.
    /// </summary>
    public void DebugUnlock(int[] classDude)
    {
        ObscuredInt whichClass = classDude[0];
        ObscuredInt whichChar = classDude[1];
        CharacterClassDataSet set = characterClasses[whichClass];


        // A character index of -1 resets the whole group to unowned, locks it again, puts each
        // character's progress back to zero and marks its set reward unclaimed.
        if (whichChar == -1)
        {
            // Always clears four slots, matching the four-entry count arrays the rest of this
            // class assumes.
            for (int i = 0; i < 4; i++)
            {
                set.currentAvailability[i] = 0;
            }
            AvailableAvatars[whichClass] = set.currentAvailability;
            PlayerPrefsX.SetIntArray("currentAvailability" + set.prefsFileName, set.currentAvailability);
            ClassSaveRequired(whichClass);
            ConditionlockClass(whichClass);
            for (int i = 0; i < 4; i++)
            {
                SetIndividualTargetConditionValues(0, new int[] { whichClass, i });
            }
            RewardClaimed(set, false);
            CountClassAvatars();
        }
        else {
            UnlockCharacter(new ObscuredInt[] { whichClass, whichChar }, true);
            ConditionUnlockClass(whichClass);
            SetIndividualTargetConditionValues(set.individualConditionTargets[classDude[1]], classDude);
        }
    }

    /// <summary>
    /// The follow-up checks depend on RemoveCharacter having recounted. Progress goes back to 0
    /// once the character has no copies left, and the class is locked again with its reward
    /// unclaimed once none of its characters is owned.
    /// </summary>
    public void Debuglock(int[] classDude)
    {
        Instance.RemoveCharacter(CharacterBank.Instance.IntToObscured(classDude));
        if (characterClasses[classDude[0]].currentAvailability[classDude[1]] == 0)
        {
            SetIndividualTargetConditionValues(0, classDude);
        }
        // AvatarClassCount comes from the latest CountClassAvatars. If no copy was removed, it
        // still holds the figures from before this call.
        if (ReturnClassCount(classDude[0]) == 0)
        {
            ConditionlockClass(classDude[0]);
            RewardClaimed(characterClasses[classDude[0]], false);
        }
    }

    /// <summary>
    /// Gives the number of distinct owned characters in the class, as of the last recount.
    /// </summary>
    public int ReturnClassCount(int playerClass)
    {
        return AvatarClassCount[playerClass];
    }

    void ClassOrderList()
    {
    }

    /// <summary>
    /// Loads one class's stored state and registers its unlock module. Each call consumes the next
    /// index, so calls must follow the class order.
    /// </summary>
    void EvalPrefs(CharacterClassDataSet set)
    {

        // The current index is cast to the enum. Its member name becomes the key suffix, so the
        // enum's member order must match the order of class definitions.
        evl = (MaterialProvider.AVATARGROUPS)nmb;
        set.prefsFileName = evl.ToString();
        nmb++;
        int[] intLoader = PlayerPrefsX.GetIntArray("currentAvailability" + set.prefsFileName);
        // With nothing stored, the default array object itself becomes the live count array, and
        // later unlocks change it in place.
        if (intLoader.Length == 0)
        {
            set.currentAvailability = set.defaultAvailability;
        }
        else {
            set.currentAvailability = intLoader;
        }
        // Appending here keeps AvailableAvatars indexed in the same way as characterClasses.
        AvailableAvatars.Add(set.currentAvailability);

        // A class with no stored flag starts locked exactly when it is defined as
        // initiallyLockedByCondition.
        bool boolLoader = PlayerPrefsX.GetBool("classCurrentlyLocked" + set.prefsFileName, set.initiallyLockedByCondition);
        set.classCurrentlyLockedByCondition = boolLoader;
        set.saveRequired = PlayerPrefsX.GetBool("saveRequried" + set.prefsFileName, false);

        // When nothing is stored, PlayerPrefsX returns four zeros, so progress starts at 0 for
        // each character.
        int[] conditionValuesLoader = PlayerPrefsX.GetIntArray("individualConditionTargetsValues" + set.prefsFileName, 0, 4);
        for (int i = 0; i < 4; i++)
        {
            set.currentIndividualConditionValues[i] = conditionValuesLoader[i];
        }
        if (set.lockConditionClassSuffix != string.Empty)
        {
            // A module is added only when none of that type is already on unlockManager. When one
            // is already there, only the log lines run and Init is not sent again.
            if (unlockManager.GetComponent(Type.GetType("UnlockModule_" + set.lockConditionClassSuffix)) == null)
            {
                unlockManager.AddComponent(Type.GetType("UnlockModule_" + set.lockConditionClassSuffix));
                // nmb has already been incremented, so nmb - 1 is the index of the class being
                // loaded.
                unlockManager.GetComponent(Type.GetType("UnlockModule_" + set.lockConditionClassSuffix)).SendMessage("Init", nmb - 1);
            }
            else {
                Debug.Log("##########################################################################");
                Debug.Log("CHTULUH BUG HAPPENING -  UNLOCK SCRIPTS NOT REMOVED AND STACKING IN EDITOR");
                Debug.Log("##########################################################################");
            }
        }

        bool boolLoader2 = PlayerPrefsX.GetBool("setRewardTaken" + set.prefsFileName, set.claimedSetCompleteRewards);
        set.claimedSetCompleteRewards = boolLoader2;

    }

    /// <summary>
    /// Changes only the in-memory card colour. Nothing is written to PlayerPrefs.
    /// </summary>
    public void OverrideColor(int whichClass, Color whichColor)
    {
        characterClasses[whichClass].cardColor = whichColor;
    }
    public void OverrideClassColor(int whichClass, Color whichColor)
    {
        characterClasses[whichClass].classColor = whichColor;
    }

    /// <summary>
    /// Stores the reward flag and marks the class as needing a save, using the same keys EvalPrefs
    /// reads.
    /// </summary>
    public void RewardClaimed(CharacterClassDataSet set, bool which)
    {
        set.claimedSetCompleteRewards = which;
        PlayerPrefsX.SetBool("setRewardTaken" + set.prefsFileName, set.claimedSetCompleteRewards);
        set.saveRequired = true;
        PlayerPrefsX.SetBool("saveRequried" + set.prefsFileName, set.saveRequired);
    }

    /// <summary>
    /// Sets the purchased flag in memory and in PlayerPrefs, and marks the class as needing a save.
    /// </summary>
    public void ClassPurchased(CharacterClassDataSet set)
    {
        set.classPurchased = true;
        PlayerPrefsX.SetBool("classPurchased" + set.prefsFileName, set.classPurchased);
        set.saveRequired = true;
        PlayerPrefsX.SetBool("saveRequried" + set.prefsFileName, set.saveRequired);
    }

    public bool ClassAlreadyPurchased(int setNum)
    {
        return characterClasses[setNum].classPurchased;
    }

    public void ClassPurchased(int setNum)
    {
        ClassPurchased(characterClasses[setNum]);
    }

    /// <summary>
    /// Registers the class with CharacterBank's list for this session, then clears the lock.
    /// UnlockCharacter calls this on every unlock, even when the class is already unlocked.
    /// </summary>
    public void ConditionUnlockClass(ObscuredInt whichClass)
    {
        CharacterBank.Instance.AddToNewClassesThisSession(whichClass);
        CharacterClassDataSet set = characterClasses[whichClass];
        set.classCurrentlyLockedByCondition = false;
        PlayerPrefsX.SetBool("classCurrentlyLocked" + set.prefsFileName, set.classCurrentlyLockedByCondition);
        ClassSaveRequired(whichClass);
    }

    /// <summary>
    /// Restores the defined starting state rather than forcing a lock, so classes that never start
    /// locked stay unlocked.
    /// </summary>
    public void ConditionlockClass(ObscuredInt whichClass)
    {
        CharacterClassDataSet set = characterClasses[whichClass];
        set.classCurrentlyLockedByCondition = set.initiallyLockedByCondition;
        PlayerPrefsX.SetBool("classCurrentlyLocked" + set.prefsFileName, set.classCurrentlyLockedByCondition);
        ClassSaveRequired(whichClass);
    }

    /// <summary>
    /// Obscure and UnObscure return one shared buffer each. A caller that keeps the result must
    /// copy it before the next call overwrites it.
    /// </summary>
    ObscuredInt[] _out = new ObscuredInt[2];

    public ObscuredInt[] Obscure(int[] _in)
    {
        _out[0] = _in[0];
        _out[1] = _in[1];
        return _out;
    }


    int[] __out = new int[2];
    int[] returnValue = new int[2];
    public int[] UnObscure(ObscuredInt[] _in)
    {
        __out[0] = _in[0];
        __out[1] = _in[1];
        return __out;
    }

    /// <summary>
    /// Sets one character's progress, or, when newVal is -1, replaces all four with 99999999 so
    /// that any target up to that value passes. It returns the live array, not a copy.
    /// </summary>
    public ObscuredInt[] SetIndividualTargetConditionValues(int newVal, int[] whichDude)
    {

        cSet = characterClasses[whichDude[0]];
        if (newVal == -1)
        {
            cSet.currentIndividualConditionValues = new ObscuredInt[] { 99999999, 99999999, 99999999, 99999999 };
        }
        else {
            cSet.currentIndividualConditionValues[whichDude[1]] = newVal;
        }

        // Copies the values into a plain int array, because PlayerPrefsX stores int arrays.
        changeArray = new int[4];
        for (int i = 0; i < 4; i++)
        {
            changeArray[i] = cSet.currentIndividualConditionValues[i];
        }

        PlayerPrefsX.SetIntArray("individualConditionTargetsValues" + cSet.prefsFileName, changeArray);
        ClassSaveRequired(whichDude[0]);
        return cSet.currentIndividualConditionValues;
    }

    public bool CheckIndividualTargetCondition(int[] checkAvt)
    {
        return CheckIndividualTargetCondition(checkAvt, characterClasses[checkAvt[0]]);
    }

    public bool CheckIndividualTargetCondition(int[] checkAvt, int checkClass)
    {
        return CheckIndividualTargetCondition(checkAvt, characterClasses[checkClass]);
    }

    /// <summary>
    /// Counts the first four characters that have at least one copy. It returns true only when all
    /// four are owned, for example counts {1,3,1,2}.
    /// </summary>
    public bool FullClassUnlocked(int whichClass)
    {
        fullClassCount = 0;
        for (int i = 0; i < 4; i++)
        {
            if (characterClasses[whichClass].currentAvailability[i] > 0)
            {
                fullClassCount++;
            }
        }
        if (fullClassCount >= 4)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Passes when progress has reached the target or when the target is 0. With targets
    /// {50,250,50,5} and progress {60,100,0,5}, characters 0 and 3 pass and characters 1 and 2
    /// fail.
    /// </summary>
    public bool CheckIndividualTargetCondition(int[] checkAvt, CharacterClassDataSet checkSet)
    {
        if ((checkSet.currentIndividualConditionValues[checkAvt[1]] >= (int)checkSet.individualConditionTargets[checkAvt[1]] || checkSet.individualConditionTargets[checkAvt[1]] == 0))
        {
            return true;
        }
        else {
            return false;
        }
    }

    /// <summary>
    /// Returns true only when all four characters of the class pass their individual targets.
    /// </summary>
    public bool CheckClassCompleteIndividualSettings(int whichClass)
    {
        int classAchievCount = 0;
        for (int i = 0; i < 4; i++)
        {
            if (CheckIndividualTargetCondition(new int[] { whichClass, i }, whichClass))
            {
                classAchievCount++;
            }
        }
        if (classAchievCount >= 4)
        {
            return true;
        }
        return false;

    }


    /// <summary>
    /// Rebuilds every derived list and total from scratch on each call. Each list therefore
    /// reflects only the counts and flags as they are now.
    /// </summary>
    public void CountClassAvatars()
    {
        // The old total is saved before it is reset, so the drop check at the end can compare the
        // two.
        lastTotalCharacters = totalCharacters;
        totalCharacters = 0;
        totalCompleteClasses = 0;
        totalUniqueCharacters = 0;
        purchasedClasses = 0;
        totalPossibleCharacters = 0;
        AvailableNextUnlocksNoDupes = new List<ObscuredInt[]>();
        AvailableNextUnlocksNoDupesRareness = new List<ObscuredInt[]>();
        AvailableDuplicatesCount = new List<ObscuredInt>();
        AvailableDuplicates = new List<ObscuredInt[]>();
        AvailablePachinkoUnlocks = new List<ObscuredInt[]>();
        AvatarClassCount = new List<int>();
        AvailableRandoms = new List<int[]>();
        AvailableNextUnlocks = new List<ObscuredInt[]>();
        ObscuredInt[] __outInt = new ObscuredInt[2];
        int[] __outNormInt = new int[2];
        AvailableDuplicatesAmount = 0;
        UserAvatars = new List<int[]>();
        UserAvatarsCount = new List<int>();
        AllUserAvatars = new List<int[]>();
        int[] loadInt;
        int ttl;
        int[] loadcountarray;
        int rr;
        int classUnlockedCount = 0;
        // AvailableAvatars and characterClasses share indices, and AvatarClassCount receives one
        // entry per class, in order.
        for (int i = 0; i < AvailableAvatars.Count; i++)//class
        {
            classUnlockedCount = 0;
            cSet = characterClasses[i];
            loadInt = AvailableAvatars[i];
            rr = GRND.Range(0, cSet.NumOfCharacterInClass);
            // rr ends up 0, so in the branch below only a class's first character can add a locked
            // entry to AvailableRandoms.
            rr = 0;
            ttl = 0;
            
            if (cSet.classPurchased)
            {
                purchasedClasses++;
            }

            // The placeholder class 0 adds no characters but still gets its AvatarClassCount entry
            // of 0.
            if (i != 0)
            {
                for (int ii = 0; ii < cSet.NumOfCharacterInClass; ii++)
                {
                    loadcountarray = new int[2] { i, ii };
                    // A new array is made for each character because the lists store references. A
                    // shared array would make every entry show the last character written.
                    __outInt = new ObscuredInt[2] { loadcountarray[0], loadcountarray[1] };
                    totalPossibleCharacters++;


                    // Both owned and unowned characters enter this weighted pool, provided the
                    // class is coin-winnable, not condition-locked, and the character meets its
                    // target.
                    if (characterClasses[loadcountarray[0]].winnableViaCoinsPurchase && !characterClasses[loadcountarray[0]].classCurrentlyLockedByCondition && CheckIndividualTargetCondition(loadcountarray,cSet))
                    {
                        for (var r = 0; r < (int)cSet.scarecityFactor[loadcountarray[1]];r++)
                        {
                            AvailableNextUnlocks.Add(__outInt);
                        }
                    }

                    // A count above zero means the character is owned.
                    if (loadInt[ii] > 0)//if character is unlocked 
                    {
                        ttl++;
                        totalUniqueCharacters++;
                        if (!cSet.notInRandom)
                        {
                            AvailableRandoms.Add(loadcountarray);
                        }
                        UserAvatars.Add(loadcountarray);
                        UserAvatarsCount.Add(loadInt[ii]);
                        totalCharacters += loadInt[ii];
                        // Adds one reference for each copy: a count of 3 adds three entries that
                        // are the same array.
                        for (int iii = 0; iii < cSet.currentAvailability[ii]; iii++)
                        {
                            AllUserAvatars.Add(loadcountarray);
                        }


                        // Example: 3 copies adds an entry with count 3 and raises
                        // AvailableDuplicatesAmount by 2.
                        if (loadInt[ii] > 1)
                        {
                            AvailableDuplicates.Add(__outInt);
                            AvailableDuplicatesCount.Add(loadInt[ii]);
                            AvailableDuplicatesAmount += (loadInt[ii] - 1);
                        }
                        classUnlockedCount++;
                    }
                    else {
                        if (cSet.pachinkoUnlock)
                        {
                            AvailablePachinkoUnlocks.Add(__outInt);
                        }

                        
                        // Only the first character of an eligible class qualifies, and the entry
                        // always points at character 0 of that class.
                        if (ii == rr
                            && !cSet.notInRandom && !cSet.classCurrentlyLockedByCondition && CheckIndividualTargetCondition(loadcountarray, cSet))
                        {
                            int rrr = GRND.Range(0, cSet.NumOfCharacterInClass);
                            rrr = 0;
                            int[] mm = new int[2] { loadcountarray[0], rrr };
                            AvailableRandoms.Add(mm);
                        }

                        // Uses the same gate as AvailableNextUnlocks, but for unowned characters
                        // only. Each one is listed once here and scarecityFactor times in the
                        // rareness list.
                        if (characterClasses[loadcountarray[0]].winnableViaCoinsPurchase && !characterClasses[loadcountarray[0]].classCurrentlyLockedByCondition && CheckIndividualTargetCondition(loadcountarray, cSet))
                        {
                            __outInt = new ObscuredInt[2] { loadcountarray[0], loadcountarray[1] };
                            AvailableNextUnlocksNoDupes.Add(__outInt);
                            for (var r = 0; r < (int)cSet.scarecityFactor[loadcountarray[1]]; r++)
                            {
                                AvailableNextUnlocksNoDupesRareness.Add(__outInt);
                            }
                        }
                    }
                }
            }

            // ttl counts owned characters in this class, so 4 means a complete class.
            if (ttl == 4)
            {
                totalCompleteClasses++;
            }
            AvatarClassCount.Add(classUnlockedCount);
        }

        // A fall in total copies since the last count, for example from 12 to 11 after a removal,
        // asks Persistence for a reshuffle. The first call compares against 0 and so never
        // triggers it.
        if (totalCharacters < lastTotalCharacters)
        {
            Persistence.Instance.ReshuffleNeeded();
        }
        // SendMessage reaches every component on unlockManager, including the UnlockModule
        // components added in EvalPrefs. Those without a CharacterChange method are skipped
        // silently.
        unlockManager.SendMessage("CharacterChange", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Creates the next set, gives it the next id and appends it. From here on, newSet refers to
    /// this set until the next call.
    /// </summary>
    void IncrementClasses()
    {
        classCount++;
        newSet = new CharacterClassDataSet();
        newSet.classId = classCount;
        characterClasses.Add(newSet);
    }
}
