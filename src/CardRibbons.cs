using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The ribbon across a card of a skills, enviro or music class (the only ones that get one): it
/// names what the class brings, the skill level (cards owned in the class), a bonus scene or a
/// bonus song, in the class's ribbon colour. A set ribbon (the collection row's) stands for the
/// whole class and shows only once a card of it is owned.
/// </summary>
public class CardRibbons : MonoBehaviour
{
	public TMP_Text ribbonText;
	public Image ribbonImage;
	/// <summary>
	/// What a set ribbon hides while the class owns no card; the ribbon's own object when not set.
	/// </summary>
	public GameObject ribbonRoot;

	private int[] avt;
	private bool setRibbon;

	public void InitRibbon(int[] newAvt, bool isSetRibbon)
	{
		avt = new int[] { newAvt[0], newAvt[1] };
		setRibbon = isSetRibbon;
		RefreshRibbon();
	}

	public void RefreshRibbon()
	{
		if (avt == null)
		{
			return;
		}
		CharacterClassDataSet set = CharacterClassData.characterClasses[avt[0]];
		int owned = CharacterClassData.Instance.ReturnClassCount(avt[0]);

		if (setRibbon)
		{
			GameObject root = ribbonRoot != null ? ribbonRoot : gameObject;
			root.SetActive(owned > 0);
		}

		if (ribbonText != null)
		{
			switch (set.type)
			{
			case CharacterClassDataSet.CharacterClassType.skills:
				ribbonText.text = TranslationManager.GetUITranslation("card_ribbon_skillLevel",
					new Dictionary<string, string> { { "level", Mathf.Max(owned, 1).ToString() } });
				break;
			case CharacterClassDataSet.CharacterClassType.enviro:
				ribbonText.text = TranslationManager.GetUITranslation("card_ribbon_bonusScene");
				break;
			case CharacterClassDataSet.CharacterClassType.music:
				ribbonText.text = TranslationManager.GetUITranslation("card_ribbon_bonusSong");
				break;
			default:
				ribbonText.text = string.Empty;
				break;
			}
		}
		if (ribbonImage != null)
		{
			ribbonImage.color = ColorHelper.ReturnRibbonColor(set.cardColor);
		}
	}
}
