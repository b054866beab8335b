// Stand-in for the Unity engine (UnityEngine): Resources loads blank placeholder assets from EngineHost.ResourcesPath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Audio files (.wav/.ogg/.mp3/.aif) load as AudioClips (a real WAV header gives the length, else 0),
	/// .prefab files as empty prefab GameObjects, .png/.jpg as Texture2Ds (size from a PNG header, else 1x1).
	/// Each file loads once; paths are relative to the resources folder, without extension.
	/// </summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Hook() { EngineHooks.Reset += cache.Clear; }

		public static Object Load(string path) => Load(path, typeof(Object));

		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

		public static Object Load(string path, Type systemTypeInstance)
		{
			string full = Path.Combine(EngineHost.ResourcesPath, path.Replace('\\', '/'));
			string dir = Path.GetDirectoryName(full), stem = Path.GetFileName(full);
			if (!Directory.Exists(dir)) return null;
			foreach (string file in Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal))
			{
				if (Path.GetFileNameWithoutExtension(file) != stem) continue;
				Object asset = LoadFile(file);
				if (asset != null && systemTypeInstance.IsInstanceOfType(asset)) return asset;
			}
			return null;
		}

		public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));

		/// <summary>Every asset in the folder and its subfolders, in path order.</summary>
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			string dir = Path.Combine(EngineHost.ResourcesPath, path.Replace('\\', '/'));
			var found = new List<Object>();
			if (!Directory.Exists(dir)) return found.ToArray();
			foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
			{
				Object asset = LoadFile(file);
				if (asset != null && systemTypeInstance.IsInstanceOfType(asset)) found.Add(asset);
			}
			return found.ToArray();
		}

		/// <summary>Nothing is unloaded: the placeholders are tiny and stay cached.</summary>
		public static void UnloadUnusedAssets() { }

		static Object LoadFile(string file)
		{
			string key = Path.GetFullPath(file);
			Object asset;
			if (cache.TryGetValue(key, out asset) && asset != null) return asset;
			string name = Path.GetFileNameWithoutExtension(file);
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".wav": case ".ogg": case ".mp3": case ".aif": case ".aiff":
					asset = LoadClip(file, name);
					break;
				case ".prefab":
					asset = EngineHost.CreatePrefab(name);
					break;
				case ".png": case ".jpg": case ".jpeg":
					asset = LoadTexture(file, name);
					break;
				default:
					return null;
			}
			cache[key] = asset;
			return asset;
		}

		static AudioClip LoadClip(string file, string name)
		{
			byte[] b = File.ReadAllBytes(file);
			int channels = 1, frequency = 44100, blockAlign = 0, samples = 0;
			if (b.Length >= 12 && Tag(b, 0) == "RIFF" && Tag(b, 8) == "WAVE")
			{
				for (int p = 12; p + 8 <= b.Length;)
				{
					string id = Tag(b, p);
					int size = BitConverter.ToInt32(b, p + 4);
					if (id == "fmt " && p + 24 <= b.Length)
					{
						channels = BitConverter.ToInt16(b, p + 10);
						frequency = BitConverter.ToInt32(b, p + 12);
						blockAlign = BitConverter.ToInt16(b, p + 20);
					}
					else if (id == "data" && blockAlign > 0)
						samples = size / blockAlign;
					p += 8 + size + (size & 1);
				}
			}
			return AudioClip.Create(name, samples, channels, frequency, false);
		}

		static Texture2D LoadTexture(string file, string name)
		{
			byte[] b = File.ReadAllBytes(file);
			int w = 1, h = 1;
			if (b.Length >= 24 && b[0] == 0x89 && Tag(b, 1) == "PNG\r" && Tag(b, 12) == "IHDR")
			{
				w = BigEndian(b, 16);
				h = BigEndian(b, 20);
			}
			return new Texture2D(w, h) { name = name };
		}

		static string Tag(byte[] b, int at) => System.Text.Encoding.ASCII.GetString(b, at, 4);
		static int BigEndian(byte[] b, int at) => (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
	}
}
