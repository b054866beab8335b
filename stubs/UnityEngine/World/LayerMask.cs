// Stand-in for the Unity engine (UnityEngine): layer masks and the layer-name table.
using System;

namespace UnityEngine
{
	[Serializable]
	public struct LayerMask
	{
		[SerializeField] int m_Mask;

		internal static readonly string[] names = new string[32];
		static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };

		static LayerMask() { Array.Copy(builtIn, names, builtIn.Length); }

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		public static implicit operator int(LayerMask mask) => mask.m_Mask;
		public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };

		public static string LayerToName(int layer) => layer >= 0 && layer < 32 ? names[layer] ?? "" : "";

		public static int NameToLayer(string layerName)
		{
			for (int i = 0; i < 32; i++)
				if (names[i] != null && names[i] == layerName) return i;
			return -1;
		}

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (var n in layerNames)
			{
				int l = NameToLayer(n);
				if (l != -1) mask |= 1 << l;
			}
			return mask;
		}
	}

	public static partial class EngineHost
	{
		/// <summary>Names a layer (the project's layer table), for LayerMask.NameToLayer/LayerToName.</summary>
		public static void SetLayerName(int layer, string name) { LayerMask.names[layer] = name; }
	}
}
