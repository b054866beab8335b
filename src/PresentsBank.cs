using UnityEngine;

/// <summary>
/// The reward for completing a card set: once all four cards of a class are owned and the reward
/// is not yet taken, claiming it marks it taken (saved by CharacterClassData) and sends the player
/// to pachinko in setComplete mode.
/// </summary>
public class PresentsBank : MonoBehaviour
{
	static private PresentsBank _instance;
	static public PresentsBank Instance
	{
		get{
			if( _instance == null ){
				_instance = FindObjectOfType(typeof(PresentsBank)) as PresentsBank;
			}
			return _instance;
		}
	}

	/// <summary>
	/// The claim button of the reveal screens: the reward of the class just revealed.
	/// </summary>
	public void ClaimPresent()
	{
		ClaimPresent(CharacterClassData.characterClasses[(int)RevealCard.revealClass]);
	}

	/// <summary>
	/// A set whose reward is not available (incomplete, or already taken) is ignored.
	/// </summary>
	public void ClaimPresent(CharacterClassDataSet set)
	{
		// A press during a screen change would not get to pachinko, so the reward stays.
		if (!ClassCompleteRewardAvailable(set.classId) || TransitionManager.Instance.IsTransitioning())
		{
			return;
		}
		CharacterClassData.Instance.RewardClaimed(set, true);
		PachinkoController.FORCEMODE = PachinkoController.Pachinko.setComplete;
		ScenesManager.Instance.ToPachinko();
	}

	public bool FullClassUnlocked(int classId)
	{
		return CharacterClassData.Instance.FullClassUnlocked(classId);
	}

	public bool ClassCompleteRewardAvailable(int classId)
	{
		return FullClassUnlocked(classId) && !CharacterClassData.characterClasses[classId].claimedSetCompleteRewards;
	}
}
