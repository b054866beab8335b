using UnityEngine;
using TMPro;
using PathologicalGames;

/// <summary>
/// The floating skill label over a player: SetActionText shows the text, which then rises and fades
/// out over lifeTime seconds and goes back to the "Assets" pool.
/// </summary>
public class ActionTypeMover : MonoBehaviour
{
	public float riseSpeed = 2f;
	public float lifeTime = 1.2f;

	private TextMeshPro label;
	private Color startColor;
	private float age;
	private bool moving;

	void Awake()
	{
		label = GetComponentInChildren<TextMeshPro>();
		startColor = label.color;
	}

	public void SetActionText(string text)
	{
		label.text = text;
		label.color = startColor;
		age = 0f;
		moving = true;
	}

	void Update()
	{
		if (!moving)
			return;

		age += Time.deltaTime;
		transform.position += Vector3.up * riseSpeed * Time.deltaTime;

		Color faded = startColor;
		faded.a = startColor.a * Mathf.Clamp01(1f - age / lifeTime);
		label.color = faded;

		if (age >= lifeTime)
		{
			moving = false;
			if (PoolManager.Pools["Assets"].IsSpawned(transform))
				PoolManager.Pools["Assets"].Despawn(transform);
		}
	}
}
