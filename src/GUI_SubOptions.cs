/*
 * Toggles a group of sub-option buttons on and off from one button, and tints that button with
 * normalColor while closed and pressedColor while open. Re-enabling always starts closed.
 */
using UnityEngine;
using UnityEngine.UI;

public class GUI_SubOptions : MonoBehaviour
{
	public Color normalColor;

	public Color pressedColor;

	private Image myImage;

	public GameObject[] subOptionsButtons;

	private bool subOptionsVisible;

	private void OnEnable()
	{
		subOptionsVisible = false;
		SetMode();
	}

	private void SetMode()
	{
		// The Image is fetched lazily, because OnEnable can call this before any other setup.
		if (myImage == null)
		{
			myImage = GetComponent<Image>();
		}
		foreach (GameObject button in subOptionsButtons)
		{
			button.SetActive(subOptionsVisible);
		}
		if (!subOptionsVisible)
		{
			myImage.color = normalColor;
		}
		else
		{
			myImage.color = pressedColor;
		}
	}

	public void ClickSubOptions()
	{
		if (subOptionsVisible)
		{
			subOptionsVisible = false;
		}
		else
		{
			subOptionsVisible = true;
		}
		SetMode();
	}
}
