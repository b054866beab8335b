using UnityEngine;

/// <summary>
/// The card scale of an avatar; PlayerClass.PositionHelpers divides the label offset by scaleOffset.x.
/// </summary>
public class CardScaleOffset : MonoBehaviour
{
	public Vector3 scaleOffset = Vector3.one;
}
