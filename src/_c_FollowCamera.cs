using UnityEngine;

/// <summary>
/// The pachinko camera. It sits under the pachinko machine, which broadcasts StartPachinko (free
/// drop: the camera waits at its intro view) and BuyScreen (the buy view). DropCam makes it follow
/// the coin tracker (TrackCoin) smoothly, keeping the framing it had when the drop began.
/// </summary>
public class _c_FollowCamera : MonoBehaviour
{
	/// <summary>
	/// What the camera follows after DropCam, usually the TrackCoin object.
	/// </summary>
	public Transform target;
	/// <summary>
	/// The camera's place on the buy screen; the intro view when not set.
	/// </summary>
	public Transform buyPoint;
	/// <summary>
	/// How quickly the camera catches up with the target, per second (scaled time, so it keeps up
	/// with the fast-forward).
	/// </summary>
	public float followSpeed = 5f;

	private Vector3 introPosition;
	private Quaternion introRotation;
	private Vector3 offset;
	private bool following;

	static private _c_FollowCamera _instance;
	static public _c_FollowCamera Instance
	{
		get{
			if( _instance == null ){
				_instance = FindObjectOfType(typeof(_c_FollowCamera)) as _c_FollowCamera;
			}
			return _instance;
		}
	}

	void Awake()
	{
		// The scene placement is the intro view.
		introPosition = transform.position;
		introRotation = transform.rotation;
	}

	void StartPachinko()
	{
		following = false;
		transform.position = introPosition;
		transform.rotation = introRotation;
	}

	void BuyScreen()
	{
		following = false;
		if (buyPoint != null)
		{
			transform.position = buyPoint.position;
			transform.rotation = buyPoint.rotation;
		}
		else
		{
			transform.position = introPosition;
			transform.rotation = introRotation;
		}
	}

	/// <summary>
	/// Called when the drop button shows and again when the coin is dropped; the framing is taken
	/// only at the first call of a round.
	/// </summary>
	public void DropCam()
	{
		if (following || target == null)
		{
			return;
		}
		offset = transform.position - target.position;
		following = true;
	}

	void LateUpdate()
	{
		if (!following || target == null)
		{
			return;
		}
		Vector3 goal = target.position + offset;
		transform.position = Vector3.Lerp(transform.position, goal, Mathf.Clamp01(followSpeed * Time.deltaTime));
	}
}
