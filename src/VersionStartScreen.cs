using UnityEngine;
using TMPro;

[ExecuteInEditMode]
public class VersionStartScreen : MonoBehaviour
{
    /// <summary>
    /// The text below is built from VersionStore, not from these fields.
    /// </summary>
    public string myVersion;
    public int myBundleCode;
    // Use this for initialization
    void Start()
    {
        // Sets the TextMeshProUGUI on this object from VersionStore at Start; ExecuteInEditMode
        // also runs it in the editor.
        GetComponent<TextMeshProUGUI>().text = "VERSION " + VersionStore.Instance.bundleVersion + "  BVCODE" + VersionStore.Instance.androidBundleVersionCode;

    }
}
