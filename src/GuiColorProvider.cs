/*
 * Scene singleton holding five four-color button palettes, a color for unavailable cards and a
 * button sprite. SetButtonType reads its palettes.
 */
using UnityEngine;

public class GuiColorProvider : MonoBehaviour
{
	private static GuiColorProvider _instance;

	public Color[] buttonColorA = new Color[4];
	public Color[] buttonColorB = new Color[4];
	public Color[] buttonColorC = new Color[4];
	public Color[] buttonColorD = new Color[4];
	public Color[] buttonColorE = new Color[4];

	public Color unavailableCardsColor;

	public Sprite buttonSprite;

	public static GuiColorProvider Instance
	{
		get
		{
			// Cached after the first search; stays null if the scene has no such object.
			if (_instance == null)
				_instance = FindObjectOfType(typeof(GuiColorProvider)) as GuiColorProvider;
			
			return _instance;
		}
	}
}
