// Stand-in for the Unity engine (UnityEngine): textures and sprites as sized pixel holders; nothing is drawn.
using System;

namespace UnityEngine
{
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture : Object
	{
		[SerializeField] internal int m_Width, m_Height;

		public virtual int width { get { return m_Width; } set { m_Width = value; } }
		public virtual int height { get { return m_Height; } set { m_Height = value; } }
	}

	public class Texture2D : Texture
	{
		[SerializeField] TextureFormat m_Format;
		[SerializeField] Color[] m_Pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			m_Width = width;
			m_Height = height;
			m_Format = format;
			m_Pixels = new Color[width * height];
		}

		public TextureFormat format => m_Format;

		public Color GetPixel(int x, int y)
		{
			if (m_Width == 0 || m_Height == 0) return Color.clear;
			x = Mathf.Clamp(x, 0, m_Width - 1);
			y = Mathf.Clamp(y, 0, m_Height - 1);
			return m_Pixels[y * m_Width + x];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < m_Width && y < m_Height) m_Pixels[y * m_Width + x] = color;
		}

		/// <summary>
		/// Copies from RenderTexture.active, or the screen when none is active. Scenes are not drawn here,
		/// so a render texture holds only what its camera cleared it to, and the screen reads as opaque black.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			RenderTexture from = RenderTexture.active;
			Color c = from != null ? from.m_Cleared : Color.black;
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
					SetPixel(destX + x, destY + y, c);
		}

		public void Apply() { }
	}

	public class RenderTexture : Texture
	{
		public int depth;
		[NonSerialized] internal Color m_Cleared = Color.clear;

		/// <summary>The render target ReadPixels reads from (null: the screen).</summary>
		public static RenderTexture active;

		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Hook() { EngineHooks.Reset += () => active = null; }

		public RenderTexture(int width, int height, int depth)
		{
			m_Width = width;
			m_Height = height;
			this.depth = depth;
		}
	}

	public class Sprite : Object
	{
		[SerializeField] Texture2D m_Texture;
		[SerializeField] Rect m_Rect;
		[SerializeField] Vector2 m_Pivot;

		/// <summary>A sprite showing rect of texture; pivot is given normalized and kept in pixels, like the engine.</summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite
			{
				m_Texture = texture,
				m_Rect = rect,
				m_Pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height),
				name = texture != null ? texture.name : ""
			};
		}

		public Texture2D texture => m_Texture;
		public Rect rect => m_Rect;
		public Vector2 pivot => m_Pivot;
	}
}
