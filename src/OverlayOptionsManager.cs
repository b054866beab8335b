/*
 * Persists one-time overlay hint flags in player prefs and decides when each hint appears. Each
 * property reads with a default of false and writes only when the value changes. The static
 * methods check game state, show a panel and set the matching flag, so each hint is shown at most
 * once.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class OverlayOptionsManager
{
	/// <summary>
	/// The properties repeat these strings as literals; firstCharacterUnlockedPrefsKey holds the
	/// string used by cardsetOverlayShown.
	/// </summary>
	public const string hint4PlayersUnlockedPrefsKey = "overlayHint.4playersUnlocked";
	public const string hint8PlayersUnlockedPrefsKey = "overlayHint.8playersUnlocked";
	public const string firstCharacterUnlockedPrefsKey = "overlayHint.cardsetOverlayShown";
	public const string firstDuplicateUnlockedPrefsKey = "overlayHint.firstDuplicateUnlocked";
	public const string scoreShareExplainPrefsKey = "overlayHint.scoreShareExplain";
	public const string powerupCherryExplainPrefsKey = "overlayHint.powerupCherryExplain";
	
	public static bool powerupCherryExplain
	{
		get
		{
			return PlayerPrefsX.GetBool("overlayHint.powerupCherryExplain", false);
		}
		set
		{
			if (value != OverlayOptionsManager.powerupCherryExplain)
			{
				PlayerPrefsX.SetBool("overlayHint.powerupCherryExplain", value);
			}
		}
	}

	public static bool scoreShareExplain
	{
		get
		{
			return PlayerPrefsX.GetBool("overlayHint.scoreShareExplain", false);
		}
		set
		{
			if (value != OverlayOptionsManager.scoreShareExplain)
			{
				PlayerPrefsX.SetBool("overlayHint.scoreShareExplain", value);
			}
		}
	}
	
	public static bool cardsetOverlayShown
	{
		get
		{
			return PlayerPrefsX.GetBool("overlayHint.cardsetOverlayShown", false);
		}
		set
		{
			if (value != OverlayOptionsManager.cardsetOverlayShown)
			{
				PlayerPrefsX.SetBool("overlayHint.cardsetOverlayShown", value);
			}
		}
	}
	
	public static bool firstDuplicateUnlocked
	{
		get
		{
			return PlayerPrefsX.GetBool("overlayHint.firstDuplicateUnlocked", false);
		}
		set
		{
			if (value != OverlayOptionsManager.firstDuplicateUnlocked)
			{
				PlayerPrefsX.SetBool("overlayHint.firstDuplicateUnlocked", value);
			}
		}
	}
	
	public static bool hint4PlayersUnlocked
	{
		get
		{
			return PlayerPrefsX.GetBool("overlayHint.4playersUnlocked", false);
		}
		set
		{
			if (value != OverlayOptionsManager.hint4PlayersUnlocked)
			{
				PlayerPrefsX.SetBool("overlayHint.4playersUnlocked", value);
			}
		}
	}
	
	public static bool hint8PlayersUnlocked
	{
		get
		{
			return PlayerPrefsX.GetBool("overlayHint.8playersUnlocked", false);
		}
		set
		{
			if (value != OverlayOptionsManager.hint8PlayersUnlocked)
			{
				PlayerPrefsX.SetBool("overlayHint.8playersUnlocked", value);
			}
		}
	}

	
	/// <summary>
	/// The explanation appears only once, and only after at least one present, a new high score and
	/// outside JUMPPADS. The flag is set before the panel opens. Either branch ends in PhotoTaken:
	/// directly, or through the panel's close callback.
	/// </summary>
	public static void ScoreShareCheck()
	{
		if (PresentManager.presentsReceived > 0 && !OverlayOptionsManager.scoreShareExplain && Control.Instance.newHiScore && !Persistence.JUMPPADS)
		{
			OverlayOptionsManager.scoreShareExplain = true;
			GUIGame.Instance.PhotoShareExplain();
			GuiOverlayWindowManager.Instance.ShowPanel(GuiOverlayWindowManager.Panel.scoreShare, 2.6f);
			GuiOverlayWindowManager.Instance.SetCloseCallback(Control.Instance.gameObject, "PhotoTaken");
		}
		else
		{
			Control.Instance.gameMode.PhotoTaken();
		}
	}
	
	/// <summary>
	/// Marks the hint as seen and hides it in the collection view.
	/// </summary>
	public static void HideCollectionHint()
	{
		OverlayOptionsManager.cardsetOverlayShown = true;
		GuiCardCollection.Instance.detailHint.SetActive(false);
	}
	
	/// <summary>
	/// Only sets the flag; unlike HideCollectionHint it touches no UI.
	/// </summary>
	public static void HideRevealHint()
	{
		OverlayOptionsManager.cardsetOverlayShown = true;
	}
	
	public static void OpenCollection()
	{
		if (!OverlayOptionsManager.cardsetOverlayShown)
		{
			// Turning the hint off and then on makes Unity run its disable and enable again, even
			// if it was already active.
			GuiCardCollection.Instance.detailHint.SetActive(false);
			GuiCardCollection.Instance.detailHint.SetActive(true);
		}
	}
	
	public static void CharacterUnlocked()
	{
		if (Persistence.JUMPPADS)
		{
			return;
		}
		if (ScenesManager.Instance.currentScene == ScenesManager.GScenes.game)
		{
			return;
		}
		if (GuiOverlayWindowManager.Instance.panelActive)
		{
			return;
		}
		// lastCard[0] selects the class and lastCard[1] the entry whose availability is checked; a
		// count above 1 is the duplicate case.
		CharacterClassDataSet characterClassDataSet = CharacterClassData.characterClasses[CharacterBank.Instance.lastCard[0]];
		if (OverlayOptionsManager.firstDuplicateUnlocked == false && characterClassDataSet.currentAvailability[CharacterBank.Instance.lastCard[1]] > 1)
		{
			string titleKey = "modalWindow_firstDuplicate_title";
			string messageKey = "modalWindow_firstDuplicate_msg";
			// The flag is set only when the panel actually opens, so a refused panel is tried
			// again on the next unlock.
			if (GuiOverlayWindowManager.Instance.ShowGenericPanel(2f, titleKey, messageKey))
			{
				OverlayOptionsManager.firstDuplicateUnlocked = true;
			}
		}
	}

	/// <summary>
	/// Shown at most once, on touch devices outside gameplay and outside JUMPPADS, when no panel is
	/// open.
	/// </summary>
	public static void PlayerNumberChange()
	{
		if (GuiOverlayWindowManager.Instance.panelActive)
		{
			return;
		}
		if(Persistence.JUMPPADS)
		{
			return;
		}
        if(Control.Instance.mode == Control.State.gameplay)
		{
			return;
		}
		if (!Persistence.TOUCHDEVICE)
		{
			return;
		}
		// Requires more than 4 characters in total, and the flag is kept only if the panel opens.
		if (!OverlayOptionsManager.hint4PlayersUnlocked && CharacterClassData.Instance.totalCharacters > 4)
		{
			if (GuiOverlayWindowManager.Instance.ShowPanel(GuiOverlayWindowManager.Panel.morePlayers, 2f))
			{
				 OverlayOptionsManager.hint4PlayersUnlocked = true;
			}
		}
	}
}
