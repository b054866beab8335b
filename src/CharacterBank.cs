/*
 * Applies card and character unlocks on top of CharacterClassData, which owns the collection
 * lists. This class chooses which card to grant, records it in lastCard and currentCardset for
 * later reads, and triggers overlays and collection refreshes. A card is a two-element pair of
 * cardset and index within the set, and ObscuredToInt and IntToObscured convert that pair between
 * obscured and plain ints. Coin purchases pass through CoinBank checks before the unlock.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterBank : MonoBehaviour 
{
	/// <summary>
	/// Pair last chosen by UnlockPachinkoCharacter, set before the unlock panel is shown.
	/// </summary>
	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[] ACHIEVEMENTUNLOCK;

	public static CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[] AVAILABLEUNLOCK;

	/// <summary>
	/// Cardset numbers unlocked during this session, with no duplicates.
	/// </summary>
	public List<int> newClassesThisSession = new List<int> ();
	/// <summary>
	/// Cardset and index of the last card granted; after a whole set is unlocked, the index is a
	/// random pick.
	/// </summary>
	public int[] lastCard = new int[2];
	public bpurchaseSourceLocation currentPurchaseSourceLocation;
	
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt currentCardset;

	static private CharacterBank _instance;
	static public CharacterBank Instance
	{
		get{
			if( _instance == null ){
				_instance = FindObjectOfType(typeof(CharacterBank)) as CharacterBank;
			}
			return _instance;
		}
	}
	
	public void UnlockCardSet (int cardset)
	{
		// Unlocks cards 0 to 3 of the set, and only the last call passes true as its flag.
		currentCardset = cardset;
		
		CharacterClassData.Instance.UnlockCharacter(new CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[]{cardset, 0}, false);
		CharacterClassData.Instance.UnlockCharacter(new CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[]{cardset, 1}, false);
		CharacterClassData.Instance.UnlockCharacter(new CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[]{cardset, 2}, false);
		CharacterClassData.Instance.UnlockCharacter(new CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[]{cardset, 3}, true);
		CharacterClassData.Instance.ClassPurchased (cardset);

		lastCard [0] = cardset;
		// Records a random index from the set as the last card rather than a specific unlocked
		// one.
		lastCard [1] = GRND.Range(0, 4);
	}

	public void AddToNewClassesThisSession (int newCls){
		if (!newClassesThisSession.Contains (newCls)) {
			newClassesThisSession.Add (newCls);
		}
	}
	
	public void UnlockPachinkoCharacter ()
	{
		// Does nothing when no pachinko unlock remains.
		if (CharacterClassData.Instance.AvailablePachinkoUnlocks.Count > 0){
			int rIndex = GRND.Range(0, CharacterClassData.Instance.AvailablePachinkoUnlocks.Count);
			CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[] newUnlock = CharacterClassData.Instance.AvailablePachinkoUnlocks[rIndex];

			ACHIEVEMENTUNLOCK = newUnlock;
			
			// Passing true suppresses UnlockCharacter's overlays; the characterUnlocked panel is
			// shown instead.
			CharacterBank.Instance.UnlockCharacter(newUnlock, true);
			GuiOverlayWindowManager.Instance.ShowPanel(GuiOverlayWindowManager.Panel.characterUnlocked, 0);
		}
	}

	public int GetLastBoughtCardset()
	{
		return currentCardset;
	}

	public void DoublePurchase(int whichClass)
	{
		// An owned set is not unlocked again; only the set and a random card are recorded as the
		// last purchase.
		if (!CharacterClassData.Instance.ClassAlreadyPurchased(whichClass))
		{
			UnlockCardSet(whichClass);
			CharacterClassData.Instance.CountClassAvatars ();			
			if(GuiCardCollection.Instance != null){
				GuiCardCollection.Instance.RefreshActiveOnly();
			}
		} else {
			lastCard[0] = whichClass;
			lastCard[1] = GRND.Range(0, 4);
			Debug.Log ("lastCard "+lastCard[0]+" "+lastCard[1]);
			currentCardset = whichClass;
		}
	}

	public bool BuyCharacterForCoins(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[] whichAvt)
	{
		if (!CoinBank.Instance.BuyCardForCoinsPossible()) {
			return false;
		}
		// found starts true and becomes false when the pair is among AvailableNextUnlocks. If it
		// is still true, the card is not on offer, so the purchase is refused before any coins are
		// taken.
		bool found = true;
		foreach (CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[] un in CharacterClassData.Instance.AvailableNextUnlocks)
		{
			if (un[0] == whichAvt[0] && un[1] == whichAvt[1]){
				found = false;
				break;
			}
		}
		if (found){
			return false;
		}
		
		// Coins are charged only after both checks have passed.
		CoinBank.Instance.BuyCardForCoins();
		UnlockCharacter(whichAvt);
		if (!OptionsManager.anyCoinCardRevealed) OptionsManager.anyCoinCardRevealed = true;

		CharacterClassData.Instance.CountClassAvatars ();
		return true;
	}
	
	public int[] ObscuredToInt(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[] obs)
	{
		// Both conversions copy exactly two elements, so a shorter array throws
		// IndexOutOfRangeException and extra elements are ignored.
		int[] i = new int[2];
		i[0] = obs[0];
		i[1] = obs[1];
		return i;
	}
	
	public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[] IntToObscured(int[] obs)
	{
		CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[] i = new CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[2];
		i[0] = obs[0];
		i[1] = obs[1];
		return i;
	}
	
	
	public int[] SelectCoinPurchaseCharacter()
	{
		int rIndex;
		// Only chooses a card; unlike SelectNoDupeCharacter, nothing is unlocked here.
		rIndex = GRND.Range(0, CharacterClassData.Instance.AvailableNextUnlocks.Count);
		return ObscuredToInt(CharacterClassData.Instance.AvailableNextUnlocks[rIndex]);
	}

	public int[] SelectNoDupeCharacter ()
	{
		CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[] avatarToUnlock;
		int rIndex;

		rIndex = GRND.Range(0, CharacterClassData.Instance.AvailableNextUnlocksNoDupesRareness.Count);
		avatarToUnlock = CharacterClassData.Instance.AvailableNextUnlocksNoDupesRareness[rIndex];			
		UnlockCharacter(avatarToUnlock);		//Character Unlock happens here.

		return ObscuredToInt (avatarToUnlock);
	}

	public int[] SelectNoDupeCharacterFirstCard ()
	{
		CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[] avatarToUnlock;
		int rIndex;

		rIndex = GRND.Range(0, CharacterClassData.Instance.AvailableNextUnlocksNoDupesRareness.Count);
		avatarToUnlock = CharacterClassData.Instance.AvailableNextUnlocksNoDupesRareness[rIndex];			

		// Makes the same kind of pick as SelectNoDupeCharacter but unlocks nothing, leaving the
		// unlock to the caller.
		return ObscuredToInt (avatarToUnlock);
	}

	public void ReturnTradeIns ( CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[] whichAvt )
	{
		AnalyticsManager.Instance.DuplicateTradeIn ();
		CharacterClassData.Instance.RemoveCharacter (whichAvt);
	}

	public void UnlockCharacter(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[] whichAvt)
	{
		// This overload shows the unlock and player-count overlays.
		UnlockCharacter (whichAvt, false);
	}

	public void UnlockCharacter(CodeStage.AntiCheat.ObscuredTypes.ObscuredInt[] whichAvt, bool supressOverlays)
	{
		// lastCard and currentCardset are set before the data call, so later readers see this
		// card.
		lastCard[0] = whichAvt[0];
		lastCard[1] = whichAvt[1];
		currentCardset = whichAvt[0];
		CharacterClassData.Instance.UnlockCharacter(whichAvt, true);  		
		AddToNewClassesThisSession (lastCard [0]);
		if(!supressOverlays){
			OverlayOptionsManager.CharacterUnlocked();
			OverlayOptionsManager.PlayerNumberChange();
		}
	}

	public bool DoublesTradeInPossible ()
	{
		// A trade-in needs at least four duplicates, so 3 returns false and 4 returns true.
		if ((int)CharacterClassData.Instance.AvailableDuplicatesAmount >= 4)
		{
			return true;
		}
		return false;
	}
	
	public bool NewCardAvailable ()
	{
		if (CharacterClassData.Instance.AvailableNextUnlocksNoDupes.Count > 0) 
		{
			return true;
		}
		return false;
	}

	public enum bpurchaseSourceLocation{
		collection,
		pachinko,
		gameover,
		singleReveal
	}
	
}
