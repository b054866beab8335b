/*
 * Changes the weather once, after changeAfterWaves+1 PreWaveSpawned calls.
 */
using UnityEngine;

public class ChangeWeatherWaveBased : MonoBehaviour
{
	int counter;

	public EnvironmentManager.Type changeToWeather;

	public int changeAfterWaves = 3;


	public void PreWaveSpawned()
	{
		if(counter >= 0)
			counter++;

		if(counter >= (changeAfterWaves+1))
		{
			// A counter of -1 stops counting; the default of 3 triggers on the fourth call.
			counter = -1;
			EnvironmentManager.Instance.ChangeBlock(false);
			EnvironmentManager.Instance.ChangeWeatherTo(changeToWeather);
		}


	}
}
