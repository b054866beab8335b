// Stand-in for the Unity engine (UnityEngine): EngineHost, the entry points the host program and tests drive the engine with.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static partial class EngineHost
	{
		/// <summary>Registers the builder that creates a scene's objects (replaces an earlier one of that name).</summary>
		public static void RegisterScene(string name, Action build) => Engine.builders[name] = build;

		/// <summary>Loads a scene now, like Application.LoadLevel does at the end of a frame.</summary>
		public static void LoadScene(string name) => Engine.LoadNow(name, false);

		/// <summary>Runs one frame: fixed steps, Start, Update, coroutines, hooks, LateUpdate, end of frame.</summary>
		public static void Step(float dt = 1f / 60f) => Engine.Step(dt);

		/// <summary>Drops every object (scenes, DontDestroyOnLoad, prefabs) without callbacks and resets Time, Input,
		/// Screen, Application and PlayerPrefs (reloaded from the file); other stand-ins reset through EngineHooks.Reset.
		/// Registered scene builders stay.</summary>
		public static void Reset()
		{
			Engine.Reset();
			Time.Reset();
			Input.Reset();
			Screen.Reset();
			Application.targetFrameRate = -1;
			QuitRequested = false;
			PlayerPrefs.Reload();
			EngineHooks.RaiseReset();
		}

		/// <summary>An asset-side object: in no scene, never gets callbacks or found by Find; survives loads.
		/// Objects parented under it are prefab-side too (parent them before adding components).</summary>
		public static GameObject CreatePrefab(string name)
		{
			GameObject go = new GameObject(name);
			go.scene = Engine.prefabScene;
			Engine.version++;
			return go;
		}

		public static void SetKey(KeyCode key, bool down) => Input.SetKey(key, down);
		public static void SetAxis(string name, float value) => Input.SetAxis(name, value);
		/// <summary>The project's input settings: while the key is held the named axis reads 1 (unless SetAxis gave it a value).</summary>
		public static void SetAxisKey(string name, KeyCode key) => Input.s_AxisKeys[name] = key;
		public static void SetMouse(Vector3 position, bool buttonDown) => Input.SetMouse(position, buttonDown);
		public static void SetTouches(params Touch[] touches) => Input.SetTouches(touches);
		public static void ClearTouches() => Input.SetTouches(null);
		public static void TypeText(string s) => Input.TypeText(s);
		public static void SetScreenSize(int width, int height) { Screen.s_Width = width; Screen.s_Height = height; }

		public static bool QuitRequested { get; internal set; }
		public static IEnumerable<KeyValuePair<string, object>> AllPrefs() => PlayerPrefs.All();
		public static string ResourcesPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");
	}
}
