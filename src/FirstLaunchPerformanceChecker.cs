using System.Collections;
using UnityEngine;

/// <summary>
/// On the first launch, measures the frame rate on the game screen and turns the shadows option
/// off on a slow device. A measurement cut short by leaving the game screen is done again on the
/// next entry (CheckForRedo). The result is saved, so later launches skip it.
/// </summary>
public class FirstLaunchPerformanceChecker : MonoBehaviour
{
	public const string checkDonePrefsKey = "options.performanceChecked";

	/// <summary>
	/// Real-time seconds to let the scene settle before counting frames.
	/// </summary>
	public float warmUpTime = 2f;
	public float measureTime = 3f;
	/// <summary>
	/// Below this average frame rate the shadows are switched off.
	/// </summary>
	public float minFrameRate = 40f;

	private bool measuring;

	static private FirstLaunchPerformanceChecker _instance;
	static public FirstLaunchPerformanceChecker Instance
	{
		get{
			if( _instance == null ){
				_instance = FindObjectOfType(typeof(FirstLaunchPerformanceChecker)) as FirstLaunchPerformanceChecker;
			}
			return _instance;
		}
	}

	public void LaunchPerformanceCheck()
	{
		if (PlayerPrefsX.GetBool(checkDonePrefsKey, false) || measuring)
		{
			return;
		}
		StartCoroutine(Measure());
	}

	/// <summary>
	/// On every entry to the game screen: redo a check that has not finished yet.
	/// </summary>
	public void CheckForRedo()
	{
		LaunchPerformanceCheck();
	}

	IEnumerator Measure()
	{
		measuring = true;

		float startTime = Time.unscaledTime + warmUpTime;
		yield return new WaitUntil(() => Time.unscaledTime >= startTime);

		int frames = 0;
		while (Time.unscaledTime - startTime < measureTime)
		{
			if (!OnGameScreen())
			{
				// Other screens load differently; CheckForRedo starts over on the way back.
				measuring = false;
				yield break;
			}
			frames++;
			yield return null;
		}

		float frameRate = frames / (Time.unscaledTime - startTime);
		Debug.Log("FirstLaunchPerformanceChecker: " + frameRate.ToString("0.0") + " frames per second");
		if (frameRate < minFrameRate)
		{
			OptionsManager.shadowsEnabled = false;
		}
		PlayerPrefsX.SetBool(checkDonePrefsKey, true);
		measuring = false;
	}

	bool OnGameScreen()
	{
		return ScenesManager.Instance.currentScene == ScenesManager.GScenes.game && !TransitionManager.Instance.IsTransitioning();
	}
}
