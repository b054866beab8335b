// Stand-in for the Unity engine (UnityEngine): materials as named property stores, shaders by name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Shaders are made once per name and cached, and materials keep named colour, float and
	/// texture values in paired lists.
	/// </summary>
	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();

		/// <summary>The shader of that name (one object a name).</summary>
		public static Shader Find(string name)
		{
			Shader s;
			// Any name gets a shader here, unlike Unity, whose Shader.Find gives null for a shader
			// it cannot find.
			if (!found.TryGetValue(name, out s) || s == null)
			{
				s = new Shader { name = name };
				found[name] = s;
			}
			return s;
		}
	}

	public class Material : Object
	{
		[SerializeField] Shader m_Shader;
		// Properties in serialized form (parallel lists), so copies and Instantiate keep them.
		[SerializeField] List<string> m_ColorNames = new List<string>();
		[SerializeField] List<Color> m_Colors = new List<Color>();
		[SerializeField] List<string> m_FloatNames = new List<string>();
		[SerializeField] List<float> m_Floats = new List<float>();
		[SerializeField] List<string> m_TextureNames = new List<string>();
		[SerializeField] List<Texture> m_Textures = new List<Texture>();

		internal Material() { }

		/// <summary>A new material starts with the usual main colour white, as the built-in shaders declare it.</summary>
		public Material(Shader shader)
		{
			m_Shader = shader;
			name = shader != null ? shader.name : "";
			SetColor("_Color", Color.white);
		}

		public Material(Material source)
		{
			m_Shader = source.m_Shader;
			name = source.name;
			m_ColorNames.AddRange(source.m_ColorNames);
			m_Colors.AddRange(source.m_Colors);
			m_FloatNames.AddRange(source.m_FloatNames);
			m_Floats.AddRange(source.m_Floats);
			m_TextureNames.AddRange(source.m_TextureNames);
			m_Textures.AddRange(source.m_Textures);
		}

		public Shader shader { get { return m_Shader; } set { m_Shader = value; } }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		/// <summary>An unset colour reads as transparent black.</summary>
		public Color GetColor(string propertyName)
		{
			int i = m_ColorNames.IndexOf(propertyName);
			return i >= 0 ? m_Colors[i] : new Color(0f, 0f, 0f, 0f);
		}
		public void SetColor(string propertyName, Color value) { Set(m_ColorNames, m_Colors, propertyName, value); }

		public float GetFloat(string propertyName)
		{
			int i = m_FloatNames.IndexOf(propertyName);
			return i >= 0 ? m_Floats[i] : 0f;
		}
		public void SetFloat(string propertyName, float value) { Set(m_FloatNames, m_Floats, propertyName, value); }

		public Texture GetTexture(string propertyName)
		{
			int i = m_TextureNames.IndexOf(propertyName);
			return i >= 0 ? m_Textures[i] : null;
		}
		public void SetTexture(string propertyName, Texture value) { Set(m_TextureNames, m_Textures, propertyName, value); }

		/// <summary>
		/// True only for names set so far, unlike Unity, which answers from the shader's declared
		/// properties.
		/// </summary>
		public bool HasProperty(string propertyName) =>
			m_ColorNames.Contains(propertyName) || m_FloatNames.Contains(propertyName) || m_TextureNames.Contains(propertyName);

		static void Set<T>(List<string> names, List<T> values, string name, T value)
		{
			int i = names.IndexOf(name);
			if (i >= 0) values[i] = value;
			else { names.Add(name); values.Add(value); }
		}
	}
}
