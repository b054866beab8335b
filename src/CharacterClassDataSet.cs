/*
 * Holds the settings for one character class: display text and colours, lock and unlock
 * conditions, availability arrays, purchase flags and character comments. There are no methods, so
 * the field initializers supply every default. Fields such as prefsFileName, the unlock progress
 * and the purchase state use the anti-cheat obscured types, so their values are not held plainly
 * in memory.
 */
using UnityEngine;

public class CharacterClassDataSet {

	public int classId;
	public string className;
	/// <summary>
	/// This default of four matches the four slots in individualConditionTargets,
	/// currentIndividualConditionValues and scarecityFactor, while cardCharList below has eight
	/// entries.
	/// </summary>
	public int NumOfCharacterInClass = 4;

	public string classDescription = "JUST A NORMAL CHARACTER CLASS";
	public bool winnableViaCoinsPurchase = true;
	public string cardInfoLocked = "CLASS LOCKED";
	public string cardInfo = "SOME SKILL";
	public string classNameLocked = "UNKNOWN";
	public Color classColor = new Color(1f, 1f, 1f, 1f);
	public Color cardColor = new Color (1f, 1f, 1f, 1f);
	public bool canBeIAPurchased = true;
	
	public string[] cardCharList = {"A", "B", "C", "D", "E", "F", "G", "H"};
	
	/// <summary>
	/// Neither availability array has an initializer, so both stay null until assigned.
	/// </summary>
	public int[] defaultAvailability;
	public int[] currentAvailability;

	public string[] characterNames;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredString prefsFileName;
	public bool useNamesForClassname;
	public bool notInRandom;
	public float perkFactor;

	public string lockCondition = "YOU MUST BUILD A BOAT";

	public bool initiallyLockedByCondition;
	public bool classCurrentlyLockedByCondition;
	/// <summary>
	/// Targets and current values are parallel four-slot arrays that start at zero.
	/// </summary>
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[] individualConditionTargets = {0, 0, 0, 0};
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[] currentIndividualConditionValues = {0, 0, 0, 0};
	public bool darkUntilUnlocked;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool claimedSetCompleteRewards = false;
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredBool classPurchased = false;

	public string playerScript = "PlayerClass";
	public string skillActionText = string.Empty;

	public string[] collectionLockedComment = new string[] {"LET ME OUT I WANT TO JUMP!", "I WANNA BE UNLOCKED"};
	public string[] collectionRevealComment = new string[] {"YOU FREED ME!", "JUMP FOR JOY!", "I CAN FINALLY JUMP NOW", "BEST DAY OF MY LIFE", "YOU PICKED ME, THANK YOU", "SWEET FREEDOM!"};
	public string[] classComment = new string[] {string.Empty};
	public string[] detailInfo = new string[] {"Detailed info about the character or the class", string.Empty, string.Empty, string.Empty};
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[] scarecityFactor = new CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[] {2, 2, 2, 2};

	/// <summary>
	/// Category of the class; the type field below defaults to regular, the first member.
	/// </summary>
	public enum CharacterClassType {
		regular, skills, enviro, achievements, music
	}

	public bool pachinkoUnlock;
	public string lockConditionClassSuffix = string.Empty;

	public bool saveRequired;
	public bool alwaysUseClassComment;
	public CharacterClassType type;
	public bool coolDownSkill;
	public bool hideSkillIconInGame;
}
