/*
 * Shows this run's people-hit count from StatisticsManager, redrawing only when the integer value
 * changes.
 */
using UnityEngine;
using TMPro;

public class GUIPassengersUpdater : MonoBehaviour 
{
	private TextMeshProUGUI textType;
	/// <summary>
	/// -666 differs from any count of zero or more, so the first Update draws.
	/// </summary>
	private int lastPassengers = -666;
	
	void Start()
	{
		textType = (TextMeshProUGUI)GetComponent (typeof(TextMeshProUGUI));
	}
	
	void RenderPassengers()
	{
		lastPassengers = (int)StatisticsManager.perRunPeopleHit;
		
		// Negative counts are shown as 0.
		if(lastPassengers < 0)
			lastPassengers = 0;
		
		textType.text = lastPassengers.ToString();
	}
	
	void Update()
	{
		if(lastPassengers != (int)StatisticsManager.perRunPeopleHit)
		{
			RenderPassengers();
		}
	}
}
