using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades between screens. ScenesManager registers the GUI roots of the target screen; at the
/// covered midpoint the old roots are hidden, the "transitionMidIn" roots are shown and sent
/// TransitionCallback("transitionMidIn"), and once the fader is clear the "transitionEndIn" roots
/// get TransitionCallback("transitionEndIn"). Runs on unscaled time, so slow motion and pauses do
/// not stretch it.
/// </summary>
public class TransitionManager : MonoBehaviour
{
	public const string MIDIN = "transitionMidIn";
	public const string ENDIN = "transitionEndIn";
	public const string MIDOUT = "transitionMidOut";

	/// <summary>
	/// Full-screen image over all GUI; its alpha is the cover.
	/// </summary>
	public Image fader;
	/// <summary>
	/// Seconds for each half of a full transition (clear to covered, covered to clear).
	/// </summary>
	public float fadeTime = 0.3f;

	private List<GameObject> midInRoots = new List<GameObject>();
	private List<GameObject> endInRoots = new List<GameObject>();
	private bool transitioning;

	static private TransitionManager _instance;
	static public TransitionManager Instance
	{
		get{
			if( _instance == null ){
				_instance = FindObjectOfType(typeof(TransitionManager)) as TransitionManager;
			}
			return _instance;
		}
	}

	public bool IsTransitioning()
	{
		return transitioning;
	}

	public void RegisterTransitionObject(string phase, GameObject root)
	{
		switch (phase)
		{
		case MIDIN:
			midInRoots.Add(root);
			break;
		case ENDIN:
			endInRoots.Add(root);
			break;
		}
	}

	public void ClearLists()
	{
		midInRoots.Clear();
		endInRoots.Clear();
	}

	/// <summary>
	/// Fade out, switch the screens while covered, fade in.
	/// </summary>
	public void StarManualAddedTransitionFull()
	{
		StartCoroutine(Transition(true));
	}

	/// <summary>
	/// Switches the screens at once under a full cover and only fades in.
	/// </summary>
	public void StarManualAddedTransitionIn()
	{
		StartCoroutine(Transition(false));
	}

	/// <summary>
	/// Shows (true) or clears (false) the cover at once.
	/// </summary>
	public void SetFader(bool covered)
	{
		SetAlpha(covered ? 1f : 0f);
	}

	/// <summary>
	/// Stops any running transition and covers the screen at once, e.g. before a reload.
	/// </summary>
	public void SetFaderHard()
	{
		StopAllCoroutines();
		transitioning = false;
		SetAlpha(1f);
	}

	/// <summary>
	/// A freshly loaded game scene starts with no transition running and nothing registered.
	/// </summary>
	public void GameReady()
	{
		StopAllCoroutines();
		transitioning = false;
		ClearLists();
	}

	IEnumerator Transition(bool fadeOut)
	{
		transitioning = true;
		// Copies, so a later ClearLists cannot change a transition that is under way.
		List<GameObject> midIn = new List<GameObject>(midInRoots);
		List<GameObject> endIn = new List<GameObject>(endInRoots);

		if (fadeOut)
		{
			yield return StartCoroutine(Fade(1f));
		}
		else
		{
			SetAlpha(1f);
		}

		SwitchRoots(midIn, endIn);

		yield return StartCoroutine(Fade(0f));

		transitioning = false;
		foreach (GameObject go in endIn)
		{
			if (go != null)
			{
				go.BroadcastMessage("TransitionCallback", ENDIN, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	/// <summary>
	/// The covered midpoint: every other active GUI root is told it goes out and hidden, then the
	/// mid-in roots are all shown before any of them gets its callback, so a callback finds the
	/// whole target screen active.
	/// </summary>
	void SwitchRoots(List<GameObject> midIn, List<GameObject> endIn)
	{
		foreach (GameObject go in ScenesManager.Instance.GUIScenes)
		{
			if (go != null && go.activeSelf && !midIn.Contains(go))
			{
				go.BroadcastMessage("TransitionCallback", MIDOUT, SendMessageOptions.DontRequireReceiver);
				go.SetActive(false);
			}
		}

		foreach (GameObject go in midIn)
		{
			if (go != null)
			{
				go.SetActive(true);
			}
		}

		// The screen's main root is the one registered for both phases, else the last mid-in
		// root; screens that set activeGUI themselves do so in their callback below.
		GameObject active = null;
		foreach (GameObject go in midIn)
		{
			if (go != null && endIn.Contains(go))
			{
				active = go;
			}
		}
		if (active == null && midIn.Count > 0)
		{
			active = midIn[midIn.Count - 1];
		}
		ScenesManager.activeGUI = active;

		foreach (GameObject go in midIn)
		{
			if (go != null)
			{
				go.BroadcastMessage("TransitionCallback", MIDIN, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	IEnumerator Fade(float target)
	{
		float start = fader.color.a;
		float duration = fadeTime * Mathf.Abs(target - start);
		float startTime = Time.unscaledTime;
		while (Time.unscaledTime - startTime < duration)
		{
			SetAlpha(Mathf.Lerp(start, target, (Time.unscaledTime - startTime) / duration));
			yield return null;
		}
		SetAlpha(target);
	}

	/// <summary>
	/// A clear fader is disabled so it does not catch clicks; a covering one blocks them.
	/// </summary>
	void SetAlpha(float a)
	{
		Color c = fader.color;
		c.a = a;
		fader.color = c;
		fader.enabled = a > 0f;
	}
}
