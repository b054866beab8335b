// Stand-in for Camera Filter Pack's VHS rewind image effect (CameraFilterPack_TV_VHS_Rewind): a component the game turns on and off.
using UnityEngine;

public class CameraFilterPack_TV_VHS_Rewind : MonoBehaviour
{
}
