/*
 * Colors this object's Button from the GuiColorProvider palette that matches its ButtonType. This
 * happens in Awake and again whenever SetMyColorType is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetButtonType : MonoBehaviour
{
	public ButtonType myButtonType;
	private Color[] myColors;
	private ColorBlock myColorBlock;
	private Button myButton;
	private Image myButtonImage;

	void Awake()
	{
		myButton = GetComponent<Button>();
		myButtonImage = GetComponent<Image>();
		SetMyColorType();
	}

	public enum ButtonType
	{
		TypeA,
		TypeB,
		TypeC,
		TypeD,
		TypeE
	}

	public ColorBlock SetMyColorType()
	{
		// Fetched again here so outside calls do not depend on Awake having run.
		myButtonImage = GetComponent<Image>();
		myButton = GetComponent<Button>();

		if (myButtonType == ButtonType.TypeA)
			myColors = GuiColorProvider.Instance.buttonColorA;

		if (myButtonType == ButtonType.TypeB)
			myColors = GuiColorProvider.Instance.buttonColorB;

		if (myButtonType == ButtonType.TypeC)
			myColors = GuiColorProvider.Instance.buttonColorC;

		if (myButtonType == ButtonType.TypeD)
			myColors = GuiColorProvider.Instance.buttonColorD;

		if (myButtonType == ButtonType.TypeE)
			myColors = GuiColorProvider.Instance.buttonColorE;
		

		// Palette entries map 0 to normal, 1 to highlighted, 2 to pressed and 3 to disabled, so
		// each array needs at least four colors. Fields not set here keep their struct defaults,
		// so the fade duration is zero.
		myColorBlock = new ColorBlock();
		myColorBlock.normalColor = myColors[0];
		myColorBlock.highlightedColor = myColors[1];
		myColorBlock.pressedColor = myColors[2];
		myColorBlock.disabledColor = myColors[3];
		myColorBlock.colorMultiplier = 1f;
		myButton.colors = myColorBlock;
		
		myColorBlock.colorMultiplier = 1f;
		// White keeps the button's tint colors from being multiplied by another image color.
		myButtonImage.color = Color.white;
		
		// ColorBlock is a struct, so callers receive a copy.
		return myColorBlock;
	}
}
