// Stand-in for Camera Filter Pack's VHS rewind image effect (CameraFilterPack_TV_VHS_Rewind): a component keeping its settings.
using UnityEngine;

public class CameraFilterPack_TV_VHS_Rewind : MonoBehaviour
{
    public float Cryptage = 1f;
    public float Parasite = 9f;
    public float Calibrage = 0f;
    public float WhiteParasite = 1f;
}
