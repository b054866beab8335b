using UnityEngine;

/// <summary>
/// Has no members beyond the constructor.
/// </summary>
public class GUIOptionsButtonEditorContentSetter : MonoBehaviour
{
	public GUIOptionsButtonEditorContentSetter()
	{
	}
}
