/*
 * Places this RectTransform at a portrait or a landscape anchor, and switches when
 * ScreenOrientationManager reports an orientation change. Awake always applies the portrait layout
 * first. If the screen is in landscape, the next Update corrects it.
 */
using UnityEngine;

public class GUI_DetailOrientationHelper : MonoBehaviour
{
	public RectTransform verticalHelper;

	public RectTransform horizontalHelper;

	private RectTransform rectTrans;

	public bool parentToAttach;

	private bool isPortrait;

	private void Awake()
	{
		rectTrans = GetComponent<RectTransform>();
		isPortrait = true;
		SetPanels();
	}

	private void Update()
	{
		if (ScreenOrientationManager.Instance.isPortrait != isPortrait)
		{
			isPortrait = ScreenOrientationManager.Instance.isPortrait;
			SetPanels();
		}
	}

	/// <summary>
	/// With parentToAttach the object is reparented under the helper and centred on it. Without it,
	/// only the helper's localPosition value is copied, which lines up only when both objects share
	/// the same parent space.
	/// </summary>
	private void SetPanels()
	{
		if (isPortrait)
		{
			if (parentToAttach)
			{
				rectTrans.SetParent(verticalHelper.transform, worldPositionStays: false);
				rectTrans.localPosition = new Vector3(0f, 0f, 0f);
			}
			else
			{
				rectTrans.localPosition = verticalHelper.localPosition;
			}
		}
		else if (parentToAttach)
		{
			rectTrans.SetParent(horizontalHelper.transform, worldPositionStays: false);
			rectTrans.localPosition = new Vector3(0f, 0f, 0f);
		}
		else
		{
			rectTrans.localPosition = horizontalHelper.localPosition;
		}
	}
}
