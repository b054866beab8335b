/*
 * Turns horizontal drags that begin on a "Sensor" collider into previous- and next-card calls, and
 * repeats the call while the drag is held. RayCastCheck moves swipeMode from release to start when
 * the pointer is over the sensor. Update then adds up horizontal movement, and once it passes 10%
 * of the screen width it swipes at once, then keeps repeating: first after 0.8 seconds, then every
 * 0.28 seconds.
 */
using UnityEngine;

public class GUI_DetailSwipe : MonoBehaviour
{
	public enum SwipeMode
	{
		release,
		left,
		right,
		start,
		block
	}

	private bool dragOn;

	private float movedAbs;

	private Vector3 touchStartPos;

	private Vector3 lasttouchPos;

	private int swipeDir;

	private int lastSwipeDir;

	private float repeatCounter;

	private float repeatWait;

	private int swipes;

	public Transform swipeHelp;

	private SwipeMode swipeMode;

	private Ray ray;

	private RaycastHit rayHitInfo;

	private bool touched;

	private Vector2 currentPos;

	private bool swipeStarted;

	/// <summary>
	/// This is the delay before the first repeat. After the first swipe it is multiplied by 0.35,
	/// giving 0.28.
	/// </summary>
	private float repeatWaitStart = 0.8f;

	private float lastMoveAbs;

	private float dist;

	private bool RayCastCheck()
	{
		// The ray uses currentPos and touched from the previous frame, because Update reads the
		// input only after this call.
		ray = ScreenOrientationManager.Instance.guiCamera.ScreenPointToRay(currentPos);
		rayHitInfo = default(RaycastHit);
		if (touched && Physics.Raycast(ray, out rayHitInfo, 3000f))
		{
			if (rayHitInfo.collider.CompareTag("Sensor"))
			{
				// Only a fresh press starts a drag, so moving off the sensor mid-drag does not
				// reset the start point.
				if (swipeMode == SwipeMode.release)
				{
					lasttouchPos = currentPos;
					movedAbs = 0.0001f;
					swipeMode = SwipeMode.start;
				}
				dragOn = true;
				return true;
			}
		}
		return false;
	}

	private void Update()
	{
		RayCastCheck();
		if (Persistence.TOUCHDEVICE)
		{
			if (Input.touchCount == 0)
			{
				touched = false;
				swipeMode = SwipeMode.release;
			}
			else
			{
				currentPos = Input.GetTouch(0).position;
				touched = true;
			}
		}
		else
		{
			currentPos = Input.mousePosition;
			if (Input.GetMouseButton(0))
			{
				touched = true;
			}
			else
			{
				swipeMode = SwipeMode.release;
				touched = false;
			}
		}
		// Releasing resets all drag and repeat state, so the next press starts with an immediate
		// first swipe.
		if (!touched)
		{
			repeatCounter = 0f;
			swipeDir = 0;
			movedAbs = 0.01f;
			dragOn = false;
			repeatWait = repeatWaitStart;
			swipeStarted = false;
			swipes = 0;
		}
		else
		{
			if (swipeMode == SwipeMode.release)
			{
				// Drags that did not start on the sensor are ignored.
				return;
			}
			// The value grows when the finger moves left. It is not reset after a swipe, so once
			// past the threshold a held drag keeps repeating. On a 1080-pixel-wide screen, about
			// 108 pixels are needed.
			movedAbs += lasttouchPos.x - currentPos.x;
			dist = movedAbs / Screen.width;
			lasttouchPos = currentPos;
			if (!(Mathf.Abs(dist) < 0.1f))
			{
				if (movedAbs > 0f)
				{
					// A leftward drag gives 1, which calls NextCard; a rightward drag gives -1,
					// which calls PreviousCard.
					swipeDir = 1;
				}
				else
				{
					swipeDir = -1;
				}
				repeatCounter += Time.deltaTime;
				// The first swipe of a press skips the wait, because swipes is still 0.
				if (repeatCounter > repeatWait || swipes == 0)
				{
					// This test only matches before the first shortening, so the delay is
					// shortened once per press.
					if (repeatWait == repeatWaitStart)
					{
						repeatWait *= 0.35f;
					}
					SwipeCard(swipeDir);
					repeatCounter = 0f;
				}
			}
		}
	}

	private void SwipeCard(int dir)
	{
		swipes++;
		// The swipe hint is hidden on the first swipe and stays hidden.
		if (swipeHelp.gameObject.activeSelf)
		{
			swipeHelp.gameObject.SetActive(false);
		}
		lastSwipeDir = dir;
		if (dir == -1)
		{
			CardDetailMain.Instance.PreviousCard();
		}
		else
		{
			CardDetailMain.Instance.NextCard();
		}
	}

	private void Start()
	{
	}
}
