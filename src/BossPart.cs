/*
 * Once a loose boss part touches the ground, disables its box collider if it has one and moves it
 * to the "nothing" layer.
 */
using UnityEngine;

public class BossPart : MonoBehaviour {
    Rigidbody rb;
    BoxCollider boxCol;
    // Use this for initialization
    void Start () {
        rb = GetComponent<Rigidbody>();
        boxCol = GetComponent<BoxCollider>();
    }

    void OnCollisionEnter(Collision col) {
        if(col.gameObject.CompareTag("ground")) {
            if(boxCol != null)
                boxCol.enabled = false;
            gameObject.layer = LayerMask.NameToLayer("nothing");
        }
    }
}
