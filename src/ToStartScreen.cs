/*
 * GoHome asks NavigationFunctions to reload the game.
 */
using UnityEngine;

public class ToStartScreen : MonoBehaviour {

	public void GoHome()
	{
		NavigationFunctions.Instance.ReloadGame();
	}
}
