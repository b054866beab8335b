/*
 * Shows the pachinko cart multiplier, cut to an integer, and replays a tween when that integer
 * changes. Update compares against a cached value each frame, so 2.3 becoming 2.8 causes no
 * redraw, while 2.8 becoming 3.1 does.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

public class GUIPachinkoCart : MonoBehaviour
{
	private TextMeshProUGUI tm;

	private int localMulti;

	private void Awake()
	{
		tm = GetComponent<TextMeshProUGUI>();
	}

	private void OnEnable()
	{
		MultiplierUpdated();
	}

	private void Update()
	{
		if (localMulti != (int)PachinkoCartMultiplier.multiplier)
		{
			MultiplierUpdated();
		}
	}

	public void MultiplierUpdated()
	{
		localMulti = (int)PachinkoCartMultiplier.multiplier;
		tm.text = localMulti.ToString();
		// Restarting the tween makes every change, and every re-enable, animate again from the
		// beginning.
		GetComponent<DOTweenAnimation>().DORestart();
	}
}
