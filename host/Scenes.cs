using UnityEngine;

/// <summary>
/// The scene builders: what the engine's scenes would hold, made in code. "Progress" is loaded first; it
/// registers the game scene under the name NavigationFunctions gives it.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		EngineHost.RegisterScene("Progress", ProgressScene.Build);
	}
}
