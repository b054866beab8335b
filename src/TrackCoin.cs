/*
 * Moves this object to follow a tracked transform each frame, with offsets that depend on screen
 * orientation, and places a shared helper object under the pachinko machine at a snapshot of that
 * position.
 */
using UnityEngine;

public class TrackCoin : MonoBehaviour
{
    private Vector3 myPosition;
    public Transform trackingObject;
    public Transform pachinkoMachine;
    private Transform trans;

    public bool portraitTracking;

    public Vector3 startPos;

    /// <summary>
    /// Shared by every instance; each Awake replaces it.
    /// </summary>
    public static GameObject copyTrans;

    void Awake()
    {
        startPos = transform.position;
        trans = transform;
        myPosition = trans.position;
        copyTrans = new GameObject();
        copyTrans.name = "copyTrans";
        copyTrans.transform.position = startPos;
        copyTrans.transform.parent = pachinkoMachine;
       
    }

    void InitPachinko()
    {
        // Refreshes myPosition first so the helper gets the current y and z.
        Update();
        myPosition.x = startPos.x;
        copyTrans.transform.position =myPosition;
    }

    // Update is called once per frame
    void Update()
    {
        myPosition.y = trackingObject.position.y;
        myPosition.z = trackingObject.position.z;
        if(ScreenOrientationManager.Instance.isPortrait)
        {
            myPosition.z = trackingObject.position.z + 2;
            myPosition.x = trackingObject.position.x;
            myPosition.y += 1f;
        }
        else
        {
            // Landscape pins x to the start, so only y and z follow.
            myPosition.x = startPos.x;
        }
        
        trans.position = myPosition;
    }
}
