using UnityEngine;

/// <summary>
/// Lets an avatar's eyes blink: the "eyes"-tagged parts under the avatar are squashed flat for a
/// moment at random intervals. It sits on avatar prefabs and answers the RequestUpdate that
/// RandomPlayerAvatar broadcasts after spawning one, so that avatar drives BlinkUpdate each frame;
/// elsewhere a GUICollectionBlinkUpdate drives it.
/// </summary>
public class EyeColor : MonoBehaviour
{
	/// <summary>
	/// The avatar whose eyes blink; this object's own when not set.
	/// </summary>
	public Transform lastAvatar;

	public float minBlinkWait = 1.5f;
	public float maxBlinkWait = 5f;
	public float blinkDuration = 0.12f;
	/// <summary>
	/// Height of the eyes while closed, as a part of their open height.
	/// </summary>
	public float closedScale = 0.1f;

	private Transform[] eyes;
	private Vector3[] openScales;
	private float nextBlink;
	private float blinkEnd = -1f;

	/// <summary>
	/// Sent down from RandomPlayerAvatar.RenderAvatar once the avatar is in place.
	/// </summary>
	public void RequestUpdate(RandomPlayerAvatar avatar)
	{
		Open();
		lastAvatar = avatar.avatar != null ? avatar.avatar.transform : transform;
		eyes = null;
		avatar.RegisterEyes(this);
	}

	/// <summary>
	/// Opens the eyes and schedules the next blink. Blinks run on real time, so they go on while
	/// the game is paused or slowed.
	/// </summary>
	public void NextBlink()
	{
		Open();
		nextBlink = Time.unscaledTime + GRND.Range(minBlinkWait, maxBlinkWait);
	}

	public void BlinkUpdate()
	{
		float now = Time.unscaledTime;
		if (blinkEnd >= 0f)
		{
			if (now >= blinkEnd)
			{
				NextBlink();
			}
			return;
		}
		if (now >= nextBlink)
		{
			Close();
			blinkEnd = now + blinkDuration;
		}
	}

	void FindEyes()
	{
		Transform root = lastAvatar != null ? lastAvatar : transform;
		System.Collections.Generic.List<Transform> found = new System.Collections.Generic.List<Transform>();
		foreach (Transform t in root.GetComponentsInChildren<Transform>())
		{
			if (t.CompareTag("eyes"))
			{
				found.Add(t);
			}
		}
		// Without tagged parts this object itself is the eyes.
		if (found.Count == 0)
		{
			found.Add(transform);
		}
		eyes = found.ToArray();
		openScales = new Vector3[eyes.Length];
		for (int i = 0; i < eyes.Length; i++)
		{
			openScales[i] = eyes[i].localScale;
		}
	}

	void Close()
	{
		if (eyes == null)
		{
			FindEyes();
		}
		for (int i = 0; i < eyes.Length; i++)
		{
			if (eyes[i] != null)
			{
				Vector3 s = openScales[i];
				eyes[i].localScale = new Vector3(s.x, s.y * closedScale, s.z);
			}
		}
	}

	void Open()
	{
		blinkEnd = -1f;
		if (eyes == null)
		{
			return;
		}
		for (int i = 0; i < eyes.Length; i++)
		{
			if (eyes[i] != null)
			{
				eyes[i].localScale = openScales[i];
			}
		}
	}
}
