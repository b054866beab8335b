/*
 * On Awake, instantiates pinRoot as a child at this object's origin, then removes this component.
 */
using UnityEngine;

public class PinSpawner : MonoBehaviour {

    public GameObject pinRoot;

    private void Awake() {
        GameObject thisPin = Instantiate(pinRoot);
        thisPin.transform.parent = this.transform;
        thisPin.transform.localPosition = Vector3.zero;
        Destroy(this);
    }
}
