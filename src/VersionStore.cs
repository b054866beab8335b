/*
 * Holds build version values. Instance finds a VersionStore in the scene on first access and
 * caches it, returning null if none exists.
 */
using UnityEngine;

public class VersionStore : MonoBehaviour
{
    public string bundleVersion;
    public int androidBundleVersionCode;
    public string iosBuildNumber;

    private static VersionStore _instance;
    public static VersionStore Instance
    {
        get
        {
            if (_instance == null) _instance = FindObjectOfType(typeof(VersionStore)) as VersionStore;
            return _instance;
        }
    }
}
