/*
 * Shows Control's real x speed rounded up, in km/h or converted to mph when isKMH is false,
 * redrawing only when the speed changes and freezing at game over.
 */
using UnityEngine;
using TMPro;

public class GUISpeedDisplay : MonoBehaviour
{
	TextMeshProUGUI tm;
	/// <summary>
	/// NaN equals no value, so the first tick and the first tick after Activated always redraw.
	/// </summary>
	float	lastSpeed = float.NaN;
	public bool isKMH = true;

	void Awake ()
	{
		tm = (TextMeshProUGUI) GetComponent(typeof (TextMeshProUGUI));
		tm.text = string.Empty;
	}

	public void Activated ()
	{
		lastSpeed = float.NaN;
	}

	void FixedUpdate ()
	{
		if (Control.Instance != null)
		{
			if (Control.Instance.mode == Control.State.gameover)
				return;

			if (Control.REALSPEED.x != lastSpeed)
			{
				if (isKMH)
				{
					tm.text = Mathf.CeilToInt (Control.REALSPEED.x).ToString () + " " + TranslationManager.GetUITranslation ("generic_kmh");
				}
				else
				{
					// Example: 100 km/h × 0.621371 = 62.1, rounded up to 63 mph.
					tm.text = Mathf.CeilToInt ((Control.REALSPEED.x * 0.621371f)).ToString () + " " + TranslationManager.GetUITranslation ("generic_mph");
				}
				lastSpeed = Control.REALSPEED.x;
			}
		}
	}
}
