using UnityEngine;

/// <summary>
/// The scene builders: what the engine's scenes would hold, made in code. "Progress" is loaded first; it
/// registers the game scene under the name NavigationFunctions gives it.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Layers();
		Axes();
		EngineHost.RegisterScene("Progress", ProgressScene.Build);
	}

	/// <summary>The project's layer table: the named layers and the numbered ones the code sets (tags need no setup),
	/// and which layers don't collide.</summary>
	static void Layers()
	{
		EngineHost.SetLayerName(8, "player");
		EngineHost.SetLayerName(9, "ground");
		EngineHost.SetLayerName(10, "waves");
		EngineHost.SetLayerName(16, "waveKids");
		EngineHost.SetLayerName(19, "ghost");
		EngineHost.SetLayerName(20, "props");
		EngineHost.SetLayerName(21, "debris");
		EngineHost.SetLayerName(27, "touchArea");
		EngineHost.SetLayerName(31, "nothing");
		// the collision matrix: a ghost (a player being revived) passes through the vehicles
		Physics.IgnoreLayerCollision(19, 10);
	}

	/// <summary>The project's input settings: each player's action axis is driven by the key its label shows
	/// (PlayerController.defaultControllerKeys).</summary>
	static void Axes()
	{
		KeyCode[] keys = { KeyCode.Alpha1, KeyCode.S, KeyCode.B, KeyCode.Alpha4, KeyCode.G, KeyCode.M, KeyCode.Alpha8, KeyCode.L };
		for (int i = 0; i < keys.Length; i++)
			EngineHost.SetAxisKey("p" + (i + 1) + "_action", keys[i]);
	}
}
