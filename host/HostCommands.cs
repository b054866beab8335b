using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The typed commands of the host, one a line (see README). Output goes to standard output.
/// </summary>
public class HostCommands
{
	Vector3 pointer;

	/// <summary>Registers the scenes, loads "Progress" and runs its first frame.</summary>
	public static HostCommands Boot()
	{
		EngineHost.Reset();
		Scenes.Register();
		EngineHost.LoadScene("Progress");
		EngineHost.Step();
		return new HostCommands();
	}

	/// <summary>Runs one command line; false when the program should end.</summary>
	public bool Run(string line)
	{
		string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#"))
			return true;
		try
		{
			switch (words[0])
			{
				case "quit": return false;
				case "frames": Frames(int.Parse(words[1])); break;
				case "key": EngineHost.SetKey(Key(words[1]), true); break;
				case "keyup": EngineHost.SetKey(Key(words[1]), false); break;
				case "type": EngineHost.TypeText(string.Join(" ", words.Skip(1))); break;
				case "axis": EngineHost.SetAxis(words[1], Num(words[2])); break;
				case "click": Click(string.Join(" ", words.Skip(1))); break;
				case "tap": Press(words, true); break;
				case "hold": Press(words, false); break;
				case "release": EngineHost.SetMouse(pointer, false); Frames(1); break;
				case "swipe": Swipe(Num(words[1]), Num(words[2]), Num(words[3]), Num(words[4])); break;
				case "screen": Screen(); break;
				case "prefs": Prefs(); break;
				case "option": Option(words); break;
				case "savegame": if (words.Length > 1 && words[1] == "load") CloudSaveManager.LoadSave(); else CloudSaveManager.WriteSave(); break;
				default: Console.WriteLine("unknown command: " + words[0]); break;
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
		{
			Console.WriteLine("bad command: " + line + " (" + e.Message + ")");
		}
		catch (Exception e)
		{
			// game code called by a command fails as an engine callback would: printed, and the program goes on
			Debug.LogException(e);
		}
		return true;
	}

	public static void Frames(int n)
	{
		for (int i = 0; i < n && !EngineHost.QuitRequested; i++)
			EngineHost.Step();
	}

	/// <summary>A KeyCode name; a digit is the key of the top row (Alpha1 for 1), as the players' labels name it.</summary>
	static KeyCode Key(string name) => (KeyCode)Enum.Parse(typeof(KeyCode), name.Length == 1 && char.IsDigit(name[0]) ? "Alpha" + name : name, true);

	static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	/// <summary>The pointer clicks the active object with that name or path, as the event system does.</summary>
	void Click(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null)
			Console.WriteLine("click: no active object " + name);
		else if (!EventSystemHost.Click(go, go.transform.position))
			Console.WriteLine("click: nothing on " + name + " takes a click");
		Frames(1);
	}

	/// <summary>A press at screen coordinates: a tap releases on the next frame, a hold keeps pressing.</summary>
	void Press(string[] words, bool release)
	{
		pointer = new Vector3(Num(words[1]), Num(words[2]), 0f);
		EngineHost.SetMouse(pointer, true);
		Frames(1);
		if (release)
		{
			EngineHost.SetMouse(pointer, false);
			Frames(1);
		}
	}

	void Swipe(float x, float y, float dx, float dy)
	{
		const int steps = 6;
		for (int i = 0; i <= steps; i++)
		{
			pointer = new Vector3(x + dx * i / steps, y + dy * i / steps, 0f);
			EngineHost.SetMouse(pointer, true);
			Frames(1);
		}
		EngineHost.SetMouse(pointer, false);
		Frames(1);
	}

	/// <summary>The renderer's stand-in: the texts of active objects, with their paths.</summary>
	public static void Screen()
	{
		foreach (string s in VisibleTexts())
			Console.WriteLine(s);
	}

	public static IEnumerable<string> VisibleTexts()
	{
		ScenesManager scenes = ScenesManager.Instance;
		if (scenes != null)
			yield return "GUI: " + string.Join(", ", scenes.GUIScenes.Select((root, i) => root != null && root.activeInHierarchy ? ((ScenesManager.GScenes)i).ToString() : null).Where(n => n != null));
		foreach (TMP_Text t in UnityEngine.Object.FindObjectsOfType<TMP_Text>())
			if (t.enabled && !string.IsNullOrEmpty(t.text))
				yield return Path(t.transform) + ": " + t.text;
		foreach (TextMesh t in UnityEngine.Object.FindObjectsOfType<TextMesh>())
			if (!string.IsNullOrEmpty(t.text))
				yield return Path(t.transform) + ": " + t.text;
	}

	public static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;

	/// <summary>Sets or calls an SROptions member by name while the debug panel is shown; without a name, lists them.</summary>
	static void Option(string[] words)
	{
		if (!SRDebug.Instance.IsDebugPanelVisible)
		{
			Console.WriteLine("option: the debug panel is hidden");
			return;
		}
		SROptions options = SROptions.Current;
		if (words.Length == 1)
		{
			foreach (PropertyInfo p in typeof(SROptions).GetProperties())
				Console.WriteLine("option " + p.Name + " = " + p.GetValue(options));
			foreach (MethodInfo m in typeof(SROptions).GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(m => !m.IsSpecialName && m.GetParameters().Length == 0))
				Console.WriteLine("option " + m.Name + " ()");
			return;
		}
		PropertyInfo property = typeof(SROptions).GetProperty(words[1]);
		MethodInfo method = typeof(SROptions).GetMethod(words[1], Type.EmptyTypes);
		if (property != null && words.Length > 2)
			property.SetValue(options, Convert.ChangeType(words[2], property.PropertyType, CultureInfo.InvariantCulture));
		else if (method != null)
			method.Invoke(options, null);
		else if (property == null)
		{
			Console.WriteLine("option: no member " + words[1]);
			return;
		}
		if (property != null)
			Console.WriteLine("option " + property.Name + " = " + property.GetValue(options));
	}

	public static void Prefs()
	{
		foreach (var kv in EngineHost.AllPrefs().OrderBy(k => k.Key, StringComparer.Ordinal))
			Console.WriteLine(kv.Key + " = " + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
	}
}
