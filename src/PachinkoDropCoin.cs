/*
 * Reports the dropped coin's outcome once per round. Entering the collider named cartCollider
 * halves the coin's velocity and tells GUIPachinko it landed in the cart, while groundCollider
 * reports a miss.
 */
using UnityEngine;

public class PachinkoDropCoin : MonoBehaviour {
    private Rigidbody rb;
    private bool triggered;

    // Use this for initialization
    private void Start() {
        rb = this.GetComponent<Rigidbody>();
    }

    private void InitPachinko() {
        triggered = false;
    }

    private void OnTriggerEnter(Collider col) {
        // The triggered flag, cleared only by InitPachinko, stops a second report.
        if (triggered) { return; }
        if (col.gameObject.name == "cartCollider") {
            rb.velocity = rb.velocity * 0.5f;
            triggered = true;
            GUIPachinko.Instance.PachinkoDone(true);
        }

        if (col.gameObject.name == "groundCollider") {
            triggered = true;
            GUIPachinko.Instance.PachinkoDone(false);
        }
    }
}
