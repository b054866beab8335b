using UnityEngine;

/// <summary>
/// The scene builders: what the engine's scenes would hold, made in code.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		EngineHost.RegisterScene("Progress", BuildProgress);
	}

	/// <summary>The first scene: the objects that live across loads.</summary>
	static void BuildProgress()
	{
		new GameObject("PROGRESS");
	}
}
