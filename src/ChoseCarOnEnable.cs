/*
 * Declares a component with no members, so adding it changes nothing.
 */
using UnityEngine;

public class ChoseCarOnEnable : MonoBehaviour 
{
}
