using UnityEngine;

/// <summary>
/// Holds a center of mass and a rigidbody object; Start does not apply them.
/// </summary>
public class CenterOfMass : MonoBehaviour
{
    public Vector3 newCenterOfMass = new Vector3(0, -0.5f, 0);
    public GameObject goRB;
    // Use this for initialization
    void Start()
    {
    }
}
