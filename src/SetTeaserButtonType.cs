/*
 * Tints this object's Button with the palette color chosen by ribbonColor for the normal,
 * highlighted and pressed states, and grey when disabled. ExecuteInEditMode makes OnEnable apply
 * the colors in the editor too.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class SetTeaserButtonType : MonoBehaviour
{
	public ColorPalette.Gamecolor ribbonColor;
	private Color myColor;
	private Color[] myColors;
	private ColorBlock myColorBlock;
	private Button myButton;
	private Image myButtonImage;

	void OnEnable()
	{
		SetMyColorType();
	}

	public void SetMyColorType()
	{
		myButtonImage = GetComponent<Image>();
		myButton = GetComponent<Button>();

		myColorBlock = new ColorBlock();
		// The enum value indexes colorPalette directly, so it must fall within the array.
		myColorBlock.normalColor = ColorPalette.Instance.colorPalette[ (int)ribbonColor ];
		myColorBlock.highlightedColor = ColorPalette.Instance.colorPalette[ (int)ribbonColor ];
		myColorBlock.pressedColor = ColorPalette.Instance.colorPalette[ (int)ribbonColor ];
		myColorBlock.disabledColor = ColorPalette.Instance.colorPalette[(int)ColorPalette.Gamecolor.grey];
		myColorBlock.colorMultiplier = 1f;
		myButton.colors = myColorBlock;
		
		myColorBlock.colorMultiplier = 1f;
		myButtonImage.color = Color.white;
	}
}
