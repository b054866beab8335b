using UnityEngine;

/// <summary>
/// The game's named UI colours. Gamecolor indexes colorPalette, so both keep the same order:
/// 2 is the "off"/versus colour, 3 the selected one, 7 the disabled grey and 9 the team colour
/// (GUI_GameModePlayerSelection, SetTeaserButtonType, GUIModeMenuManager).
/// </summary>
public class ColorPalette : MonoBehaviour
{
	public enum Gamecolor
	{
		white,
		black,
		blue,
		orange,
		red,
		green,
		yellow,
		grey,
		purple,
		teal
	}

	/// <summary>
	/// Filled here rather than in Awake: GUIModeMenuManager reads it from its own Awake.
	/// </summary>
	public Color[] colorPalette = new Color[]
	{
		new Color(1f, 1f, 1f, 1f),
		new Color(0.1f, 0.1f, 0.1f, 1f),
		new Color(0.16f, 0.5f, 0.9f, 1f),
		new Color(1f, 0.68f, 0f, 1f),
		new Color(0.9f, 0.2f, 0.2f, 1f),
		new Color(0.3f, 0.8f, 0.3f, 1f),
		new Color(1f, 0.9f, 0.2f, 1f),
		new Color(0.5f, 0.5f, 0.5f, 1f),
		new Color(0.6f, 0.3f, 0.8f, 1f),
		new Color(0.1f, 0.7f, 0.7f, 1f)
	};

	static private ColorPalette _instance;
	static public ColorPalette Instance
	{
		get{
			if( _instance == null ){
				_instance = FindObjectOfType(typeof(ColorPalette)) as ColorPalette;
			}
			return _instance;
		}
	}
}
