using UnityEngine;

/// <summary>
/// The game scene (named by NavigationFunctions.gameFile): the Control root, spawner, players, environment.
/// </summary>
public static class GameScene
{
	public static void Build()
	{
	}
}
