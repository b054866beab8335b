/*
 * Displays PachinkoPin's power-up as an integer, refreshing the text and replaying the tween on
 * every enable and whenever the integer differs from the last one shown.
 */
using UnityEngine;
using TMPro;

public class GUIPachinkoCherry : MonoBehaviour
{
	private TextMeshProUGUI tm;
	private int powerup;

	void Awake ()
	{
		tm = (TextMeshProUGUI) GetComponent(typeof (TextMeshProUGUI));
	}

	void OnEnable()
	{
		MultiplierUpdated();
	}
	
	void Update ()
	{
		if(powerup != (int)PachinkoPin.powerUp)
		{
			MultiplierUpdated();
		}
	}

	public void MultiplierUpdated()
	{
		powerup = (int)PachinkoPin.powerUp;
		tm.text = powerup.ToString();
		GetComponent<DG.Tweening.DOTweenAnimation>().DORestart(false);
	}
}
