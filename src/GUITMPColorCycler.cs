/*
 * Finds a TextMeshPro text on this object, or an Image if there is no text, and keeps that one
 * component switched off in Awake, Activated and every Update.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class GUITMPColorCycler : MonoBehaviour
{
	public TextMeshProUGUI tm;
	public Image img;
	public bool showCycle;
	/// <summary>
	/// 0 selects the text and 1 the image; Update branches on it.
	/// </summary>
	public int which;
	public bool onlyNewHiscore = true;


	void Awake ()
	{
		tm = GetComponent<TextMeshProUGUI>();
		img = GetComponent<Image>();
		if (tm != null)
		{
			which = 0;
			tm.enabled = false;
		}
		else
		{
			which = 1;
			img.enabled = false;
		}
	}

	public void Activated()
	{
		if (tm != null)
			tm.enabled = false;
		else
			img.enabled = false;
	}

	void Update ()
	{
		if (which == 0)
			tm.enabled = false;
		else
			img.enabled = false;
	}
}
