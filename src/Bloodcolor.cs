/*
 * Sends avatarBloodColor once, at Start, as a NewBloodcolor message to this object and its
 * ancestors.
 */
using UnityEngine;

public class Bloodcolor : MonoBehaviour
{
    public Color avatarBloodColor = new Color(1, 0, 0, 1);
    void Start()
    {
        SendMessageUpwards("NewBloodcolor", avatarBloodColor, SendMessageOptions.DontRequireReceiver); 
    }
}
