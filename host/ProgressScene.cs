using UnityEngine;

/// <summary>
/// The "Progress" scene: the PROGRESS object whose managers live across loads, and the GUI roots.
/// </summary>
public static class ProgressScene
{
	public static void Build()
	{
		GameObject progress = Make.Obj("PROGRESS");
		NavigationFunctions nav = progress.Add<NavigationFunctions>();
		EngineHost.RegisterScene(nav.gameFile, GameScene.Build);
	}
}
