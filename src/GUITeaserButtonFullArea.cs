/*
 * Colours an Image from the shared palette and, when a pointer goes down on it, sends
 * "TeaserButtonPressed" to this object and its parents. ExecuteInEditMode means OnEnable also
 * applies the colour in the editor.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[ExecuteInEditMode]
public class GUITeaserButtonFullArea : MonoBehaviour, IPointerDownHandler, IEventSystemHandler
{
	public ColorPalette.Gamecolor ribbonColor;

	private Color myColor;

	public bool sendPressUpwards = true;

	private void OnEnable()
	{
		// The enum's integer value indexes the palette array directly.
		myColor = ColorPalette.Instance.colorPalette[(int)ribbonColor];
		GetComponent<Image>().color = myColor;
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if (sendPressUpwards)
		{
			// With Unity's default options, a receiver must exist somewhere up the hierarchy, or
			// an error is logged.
			SendMessageUpwards("TeaserButtonPressed");
		}
	}
}
