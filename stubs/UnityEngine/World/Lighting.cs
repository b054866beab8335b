// Stand-in for the Unity engine (UnityEngine): lights and scene render settings as kept values.
namespace UnityEngine
{
	public enum LightType { Spot = 0, Directional = 1, Point = 2, Area = 3 }

	public enum LightShadows { None = 0, Hard = 1, Soft = 2 }

	public class Light : Behaviour
	{
		public LightType type = LightType.Point;
		public Color color = Color.white;
		public float intensity = 1f;
		public float range = 10f;
		public LightShadows shadows = LightShadows.None;
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor;
		public static Color ambientLight;
		public static Material skybox;

		static RenderSettings() { Clear(); }

		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Hook() { EngineHooks.Reset += Clear; }

		static void Clear()
		{
			fog = false;
			fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
			ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
			skybox = null;
		}
	}
}
