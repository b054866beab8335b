using UnityEngine;

/// <summary>
/// Marks a player's lane touch collider; PlayerController tags and scales it, and touch raycasts find it.
/// </summary>
public class PlayerTouchRaycastArea : MonoBehaviour
{
}
