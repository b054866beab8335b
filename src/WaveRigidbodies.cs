/*
 * InitWaveRB must run first: it caches the Rigidbody, the parent and the local pose. ResetWaveRB
 * stops the body and puts it back under that parent and pose, while ReleaseRB makes it dynamic
 * with gravity.
 */
using UnityEngine;

public class WaveRigidbodies : MonoBehaviour
{
    private Vector3 startPosition;
    private Vector3 startRotation;
    private Transform startParent;
    private Rigidbody rb;
    public void InitWaveRB()
    {
        rb = GetComponent<Rigidbody>();
        startParent = transform.parent;
        startPosition = transform.localPosition;
        startRotation = transform.localEulerAngles;
    }

    public void ResetWaveRB()
    {
        rb.velocity = Vector3.zero;
        rb.angularVelocity = Vector3.zero;
        // The parent is restored before the local values, so position and rotation are applied
        // relative to the original parent.
        transform.parent = startParent;
        transform.localPosition = startPosition;
        transform.localEulerAngles = startRotation;
    }

    public void ReleaseRB()
    {
        rb.isKinematic = false;
        rb.useGravity = true;
    }
}
