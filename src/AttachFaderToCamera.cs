using UnityEngine;

/// <summary>
/// Keeps a UI fader at a fixed offset from the camera every frame.
/// </summary>
public class AttachFaderToCamera : MonoBehaviour {

    Transform trans;
    public Transform camTrans;
    public Vector3 offset;
    RectTransform rectTrans;
    Vector3 pos;

    public bool useOnlyZ;

	// Use this for initialization
	void Start () {
        trans = transform;
        rectTrans = GetComponent<RectTransform>();
	}
	
	// Update is called once per frame
	void Update () {
        if (useOnlyZ)   // for all other fades
        {
            // The position is written only when it differs, which avoids redundant transform
            // writes each frame.
            if (trans.position != camTrans.position + offset)
            {
                transform.position = camTrans.position + offset;
            }
        }
        else    // for the cap on call
        {
            if (trans.position.z != camTrans.position.z + offset.z)
            {
                // Only z tracks the camera. x and y are taken from the anchored position, so the
                // element stays put on screen.
                pos = rectTrans.anchoredPosition3D;
                pos.z = camTrans.position.z + offset.z;
                transform.position = pos;
            }
        }
	}

}
