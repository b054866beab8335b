// Stand-in for the Unity engine (UnityEngine): the UI canvas as kept settings.
namespace UnityEngine
{
	public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

	public class Canvas : Behaviour
	{
		public RenderMode renderMode = RenderMode.ScreenSpaceOverlay;
		public int sortingOrder;
		public Camera worldCamera;

		/// <summary>Layout is not rebuilt from canvases here, so there is nothing to bring up to date.</summary>
		public static void ForceUpdateCanvases() { }
	}
}
