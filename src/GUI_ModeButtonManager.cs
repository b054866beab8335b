/*
 * Holds a reference to a mode toggle object and adds no behaviour of its own.
 */
using UnityEngine;

public class GUI_ModeButtonManager : MonoBehaviour
{
	public GameObject modeToggle;
}
