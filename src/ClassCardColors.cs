/*
 * Holds per-class colours set on the singleton and pushes them into CharacterClassData when
 * CheckOverrideColors runs.
 */
using UnityEngine;

public class ClassCardColors : MonoBehaviour
{
	public MaterialProvider.AVATARGROUPS nameHelper;
	public Color[] classCardColor = new Color[22];
	
	private static ClassCardColors _instance;
	public static ClassCardColors Instance
	{
		get
		{
			if (_instance == null) _instance = FindObjectOfType(typeof(ClassCardColors)) as ClassCardColors;
			return _instance;
		}
	}

	public void CheckOverrideColors()
	{
		Color defaultColor;
		Color oldColor;

		for (int i = 0; i < classCardColor.Length; i++)
		{
			// Stops at the first index past the end of either list.
			if(CharacterClassData.characterClasses.Count-1 < i)
			{
				return;
			}

			if(Instance.classCardColor.Length-1 < i)
			{
				return;
			}
			defaultColor = CharacterClassData.characterClasses[i].cardColor;
			oldColor = Instance.classCardColor[i];
			// A colour with any nonzero channel overrides the class; pure black instead takes the
			// class's current card colour, so (0,0,0) in slot 3 becomes class 3's colour.
			if(oldColor.r + oldColor.g + oldColor.b > 0)
			{
				CharacterClassData.Instance.OverrideColor(i,oldColor);
				CharacterClassData.Instance.OverrideClassColor(i,oldColor);
			}
			else
			{
				Instance.classCardColor[i] = CharacterClassData.characterClasses[i].cardColor;
			}
		}
	}
}
