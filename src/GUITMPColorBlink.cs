/*
 * Alternates the text colour between col1 and col2 on every physics tick, starting with col2, so
 * the blink rate follows the fixed timestep.
 */
using UnityEngine;
using TMPro;

public class GUITMPColorBlink : MonoBehaviour 
{
	private TextMeshProUGUI tm;
	public Color col1;
	public Color col2;
	
	private bool colorSwitch = false;

	void Awake()
	{
		tm = (TextMeshProUGUI) GetComponent (typeof (TextMeshProUGUI));
	}
	
	void FixedUpdate()
	{
		
		if(colorSwitch)
		{
			colorSwitch = false;
			tm.color = col1;
		}
		else
		{
			colorSwitch = true;
			tm.color = col2;
		}
	}
}
