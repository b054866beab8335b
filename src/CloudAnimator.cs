using UnityEngine;

/// <summary>
/// Drifts the clouds (the children of this object) along x at baseSpeed in direction (-1 or 1);
/// a cloud that has drifted wrapDistance from its start begins again on the other side.
/// EnvironmentManager resets speed, direction, positions and scale on every weather change.
/// </summary>
public class CloudAnimator : MonoBehaviour
{
	static private CloudAnimator _instance;
	static public CloudAnimator Instance
	{
		get{
			if( _instance == null ){
				_instance = FindObjectOfType(typeof(CloudAnimator)) as CloudAnimator;
			}
			return _instance;
		}
	}

	public float baseSpeed = .5f;
	public int direction = -1;
	public float wrapDistance = 100f;

	private Transform[] clouds;
	private Vector3[] startPositions;
	private Vector3[] startScales;

	void Awake()
	{
		clouds = new Transform[transform.childCount];
		startPositions = new Vector3[clouds.Length];
		startScales = new Vector3[clouds.Length];
		for (int i = 0; i < clouds.Length; i++)
		{
			clouds[i] = transform.GetChild(i);
			startPositions[i] = clouds[i].localPosition;
			startScales[i] = clouds[i].localScale;
		}
	}

	void Update()
	{
		float step = baseSpeed * direction * Time.deltaTime;
		for (int i = 0; i < clouds.Length; i++)
		{
			Vector3 pos = clouds[i].localPosition;
			pos.x += step;
			float drift = pos.x - startPositions[i].x;
			if (Mathf.Abs(drift) > wrapDistance)
				pos.x = startPositions[i].x - Mathf.Sign(drift) * wrapDistance;
			clouds[i].localPosition = pos;
		}
	}

	/// <summary>
	/// Puts every cloud back where it started.
	/// </summary>
	public void CallCloudReset()
	{
		for (int i = 0; i < clouds.Length; i++)
			clouds[i].localPosition = startPositions[i];
	}

	/// <summary>
	/// Scales every cloud to scale times its starting size.
	/// </summary>
	public void CallCloudScale(float scale)
	{
		for (int i = 0; i < clouds.Length; i++)
			clouds[i].localScale = startScales[i] * scale;
	}
}
