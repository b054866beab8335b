/*
 * Fills the card detail panel for the class and character in CardDetailMain.cardAvt. RefreshInfo
 * sets the unlock count, colours, class name, lock and lottery markers, then ParseInfos builds the
 * rich-text description from translation keys, replacing #cardcolor# and #white# tokens through
 * ReplaceParameters. SuperPowerHint then sets the hint line using the regularInfo flag that
 * ParseInfos leaves behind.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class CardDetail_Info : MonoBehaviour 
{
	public TextMeshProUGUI tUnlock; 
	public TextMeshProUGUI tInfo;
	public TextMeshProUGUI tClass;
	public TextMeshProUGUI tHint;
	public Image ribbonImage;
	public Image panelImage;
	public Image subPanelImage;
	private Color ribbonColor;

	CharacterClassDataSet cardSet;
	int cardClass;
	int character;
	string txt;

	int numOfCharsInClass;

	public GameObject lotteryHint;

	public GameObject classLockedRoot;
	public TextMeshProUGUI classLockCondition;

	/// <summary>
	/// Starts at -1 so the first refresh always restarts the animations; later refreshes restart
	/// them only when the class changes.
	/// </summary>
	private int lastClass = -1;
	public void RefreshInfo()
	{
		classLockedRoot.SetActive(false);

		cardClass = CardDetailMain.Instance.cardAvt[0];
		character = CardDetailMain.Instance.cardAvt[1];

		cardSet = CharacterClassData.characterClasses[cardClass];

		numOfCharsInClass = CharacterClassData.Instance.ReturnClassCount(cardClass);

		// For example, two unlocked characters give "2/4 " followed by the translated word.
		tUnlock.text = numOfCharsInClass + "/4 " + TranslationManager.GetUITranslation("generic_unlocked");

		ribbonColor = ColorHelper.ReturnRibbonColor(cardSet.cardColor);
		ribbonImage.color = ColorHelper.ReturnRibbonColor(cardSet.cardColor);
		panelImage.color = ColorHelper.ReturnPanelColor(cardSet.cardColor,0.55f);
		subPanelImage.color = ColorHelper.ReturnPanelColor(cardSet.cardColor,0.7f);
		tUnlock.color = ribbonImage.color;


		// The locked name shows when this character's individual condition is unmet or the whole
		// class is locked by condition.
		if(!CharacterClassData.Instance.CheckIndividualTargetCondition(CardDetailMain.Instance.cardAvt) || cardSet.classCurrentlyLockedByCondition)
		{
			tClass.text = cardSet.classNameLocked;

		}
		else
		{
			tClass.text = cardSet.className;
		}

		if(cardSet.classCurrentlyLockedByCondition)
		{
			classLockedRoot.SetActive(true);
			classLockCondition.text = cardSet.lockCondition;
		}

		if(lastClass != cardClass)
		{
			SendMessage("DORestart",false,SendMessageOptions.DontRequireReceiver);
		}
		lastClass = cardClass;

		lotteryHint.SetActive(false);
		if(cardSet.notInRandom)
		{
			lotteryHint.SetActive(true);
		}


		

		ParseInfos();
	}



	string individualInfo;

	bool regularInfo = false;

	/// <summary>
	/// regularInfo stays true only when the class is not locked and this character has no
	/// individual target; it selects the plain class text below and gates SuperPowerHint.
	/// </summary>
	void ParseInfos()
	{
		tInfo.text = string.Empty;
		
		
		hexy = "<color=#"+ColorHelper.ColorToHex(ColorHelper.ReturnRibbonColor(cardSet.cardColor))+">";
		whity = "<color=#FFFFFF>";
		
		// Must run after hexy and whity are set, since it copies their current values into the
		// token table.
		Replacer();
		
		regularInfo = true;
		
		if(cardSet.classCurrentlyLockedByCondition)
		{
			regularInfo = false;

			txt = TranslationManager.GetCharacterTranslation("class"+cardClass+"_info_locked");
			
			tInfo.text = whity+txt;
			
			

		}
		
		// Characters with a target get the class text, locked or normal by condition and
		// availability, then their own text; this appends to any locked-class text written above.
		if(cardSet.individualConditionTargets[character] > 0)
		{
			regularInfo = false;
			if(!CharacterClassData.Instance.CheckIndividualTargetCondition(CardDetailMain.Instance.cardAvt) || cardSet.currentAvailability[character] <= 0)
			{				
				individualInfo = TranslationManager.GetCharacterTranslation("class"+cardClass+"_info_locked");
				
				individualInfo = ReplaceParameters(individualInfo);
				
				if(individualInfo != string.Empty)
				{
					tInfo.text += hexy+individualInfo+"<br><br>";
				}

			}
			else
			{
				individualInfo = TranslationManager.GetCharacterTranslation("class"+cardClass+"_info");
				
				individualInfo = ReplaceParameters(individualInfo);

				if(individualInfo != string.Empty)
				{
					tInfo.text += hexy+individualInfo+"<br><br>";
				}
			}
			
			
			personalInfo = TranslationManager.GetCharacterTranslation("class"+cardClass+"_char"+character+"_info");
			
			// A result equal to the key or empty counts as a missing translation, and then the
			// whole text is replaced by a red placeholder.
			if(personalInfo != "class"+cardClass+"_char"+character+"_info" && personalInfo != string.Empty)
			{
				personalInfo = ReplaceParameters(personalInfo);
				tInfo.text += whity+personalInfo;	
			}
			else
			{
				tInfo.text = "<color=#FF0000>nothing here at all";
			}
		}
		
		
		
		
		
		
		
		
		if(regularInfo)
		{
			txt = TranslationManager.GetCharacterTranslation("class"+cardClass+"_info");

			tInfo.text = hexy + ReplaceParameters(txt);
			
			if(cardSet.type == CharacterClassDataSet.CharacterClassType.skills)
			{
				hint = TranslationManager.GetCharacterTranslation("class"+cardClass+"_info_superpower");

				if(hint != "class"+cardClass+"_info_superpower" && hint != string.Empty)
				{
					tInfo.text += "<br><br>"+ whity + hint;
				}
				else
				{
					tInfo.text += "<br><br><color=#FF0000>SUPERPOWER MISSING";
				}
			}
		}
		
		
		// Personal text is added only for available characters; in skills classes, text containing
		// a sprite tag is appended with no break or colour.
		if(regularInfo && cardSet.currentAvailability[character] > 0)
		{
			personalInfo = TranslationManager.GetCharacterTranslation("class"+cardClass+"_char"+character+"_info");
			
			if(personalInfo != "class"+cardClass+"_char"+character+"_info" && personalInfo != string.Empty)
			{
				personalInfo = ReplaceParameters(personalInfo);
				if(cardSet.type == CharacterClassDataSet.CharacterClassType.skills)
				{
					if(personalInfo.Contains("sprite="))
					{
						tInfo.text += personalInfo;

					}
					else
					{
						tInfo.text += "<br><br>"+ hexy + personalInfo;
					}
				}
				else
				{
					tInfo.text += "<br><br>"+ whity + personalInfo;
				}
			}
		}
		
		SuperPowerHint();
		
	}
	
	void SuperPowerHint()
	{
		
		// The hint appears only for unlocked skills classes on the regular path, falling back to
		// the generic hint when the class-specific one is missing.
		if(cardSet.type == CharacterClassDataSet.CharacterClassType.skills && !cardSet.classCurrentlyLockedByCondition && regularInfo)
		{
			hint = TranslationManager.GetCharacterTranslation("class"+cardClass+"_info_superpower_hint");
			if(hint != string.Empty && hint != "class"+cardClass+"_info_superpower_hint")
			{
				tHint.text = hint;
			}
			else
			{
				tHint.text = TranslationManager.GetCharacterTranslation("class_info_generic_superpower_hint");
			}
		}
		else
		{
			tHint.text = string.Empty;
		}
	}
	
	
	string hexy;
	string whity;
	string hint;
	string personalInfo;
	
	
	void Replacer()
	{
		// Rebuilt on each ParseInfos call, so the tokens always map to the current class colour.
		parameters = new System.Collections.Generic.Dictionary<string, string>();
		parameters.Add("#cardcolor#",hexy);
		parameters.Add("#white#",whity);
	}
	
	System.Collections.Generic.Dictionary<string, string> parameters;

	
	/// <summary>
	/// Replaces every occurrence of each token, so "#white#Fast" becomes
	/// "&lt;color=#FFFFFF&gt;Fast"; text without tokens comes back unchanged.
	/// </summary>
	public string ReplaceParameters(string text)
	{
		foreach (System.Collections.Generic.KeyValuePair<string,string> pair in parameters)
		{
			if (text.Contains(pair.Key))
			{
				text = text.Replace(pair.Key, pair.Value);
			}
		}
		return text;
	}
}
