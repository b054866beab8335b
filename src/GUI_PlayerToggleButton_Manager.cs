/*
 * Holds a reference to a player toggle object and adds no behaviour of its own.
 */
using UnityEngine;

public class GUI_PlayerToggleButton_Manager : MonoBehaviour
{
	public GameObject playerToggle;
}
