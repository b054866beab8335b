/*
 * Plays the cart animation from a fixed start time at one of three random speeds, and lets the
 * player freeze it by pressing on it. Each frame, touches and the left mouse button are raycast
 * from checkCamera against layerMask. A hit pauses every animation state and reports slowing to
 * GUIPachinko, but only for stopTimeMax seconds of held time per enable; after that the cart runs
 * again.
 */
using UnityEngine;

public class PachinkoCartAnimationHandler : MonoBehaviour {
    public float StartTime = 2f;
    private Animation ani;
    /// <summary>
    /// The default mask selects only layer 27.
    /// </summary>
    public LayerMask layerMask = 1 << 27;
    private Ray ray = new Ray();
    public Camera checkCamera;
    private RaycastHit rayHitInfo;

    private float stopTimeMax = 1.5f;
    private float stoptTimeCounter;
    private bool hit;

    private bool isSlowing;

    private float aniSpeed;

    private void OnEnable() {
        // Values below 3 give speed 1, 3 or 4 give 1.25, and anything higher gives 1.5.
        int rnd = GRND.Range(0, 6);
        if (rnd < 3) {
            aniSpeed = 1f;
        }
        else if (rnd <= 4) {
            aniSpeed = 1.25f;
        }
        else {
            aniSpeed = 1.5f;
        }
        foreach (AnimationState state in ani) {
            state.time = StartTime;
            state.speed = aniSpeed;
        }
        ani.Play();
        // Resetting the counter here gives each enable a fresh allowance of held time.
        stoptTimeCounter = 0;
    }

    private void Awake() {
        ani = GetComponent<Animation>();
    }

    public void PachinkoDone() {
        ani.Stop();
    }

    private void Update() {
        // Cleared every frame, so a press must be seen again this frame to keep the cart paused.
        hit = false;
        CheckTouches();
        CheckMouseTouch();
        SlowTimeCheck();
    }

    private void SlowTimeCheck() {
        if (hit) {
            // deltaTime is already scaled, so held time follows game speed.
            stoptTimeCounter += Time.deltaTime;
        }
        // Once the counter passes stopTimeMax, holding no longer pauses anything, and the cart
        // runs at aniSpeed until the next enable.
        if (stoptTimeCounter <= stopTimeMax && hit) {
            GUIPachinko.Instance.SetCartSlowing(true);
            if (isSlowing == false) {
                isSlowing = true;
                GUIPachinko.Instance.SetCartSlowing(isSlowing);
            }
            foreach (AnimationState state in ani) {
                state.speed = 0;
            }
        }
        else {
            if (isSlowing) {
                isSlowing = false;
                GUIPachinko.Instance.SetCartSlowing(isSlowing);
            }
            foreach (AnimationState state in ani) {
                state.speed = aniSpeed;
            }
        }
    }

    private void PosCheck(Vector2 pos) {
        ray = checkCamera.ScreenPointToRay(pos);
        rayHitInfo = new RaycastHit();
        if (Physics.Raycast(ray, out rayHitInfo, 3000, layerMask)) {
            hit = true;
        }
    }

    private void CheckTouches() {
        //touch check via input.touches
        foreach (Touch touch in Input.touches) {
            PosCheck(touch.position);
        }
    }

    private void CheckMouseTouch() {
        //check for mouse touch
        if (Input.GetMouseButton(0)) {
            PosCheck(Input.mousePosition);
        }
    }
}
