/*
 * Shows Control.Instance.wavesBeaten on this label, clamped to zero, and rewrites it only when the
 * cached value differs.
 */
using UnityEngine;
using TMPro;

public class GUIWavesUpdater : MonoBehaviour
{
	private TextMeshProUGUI textType;
	/// <summary>
	/// Sentinel value that makes the first Update render.
	/// </summary>
	private int lastWaves = -666;
	
	void Start ()
	{
		textType = GetComponent<TextMeshProUGUI>();
	}

	private void RenderWaves() 
	{
		lastWaves = Control.Instance.wavesBeaten;

		if (lastWaves<0)
			lastWaves = 0;

		textType.text =  lastWaves.ToString("");			
	}

	void Update ()
	{
		if ( lastWaves != Control.Instance.wavesBeaten ) 
			RenderWaves();
	}
}
