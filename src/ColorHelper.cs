using UnityEngine;

/// <summary>
/// Colour rules of the card UI, all derived from a class's card colour: the ribbon and corner
/// colour (the card colour at full brightness), darker panel colours, and the in-game label
/// colour.
/// </summary>
public static class ColorHelper
{
	/// <summary>
	/// The card colour brightened until its strongest channel is 1, so the ribbon keeps the hue
	/// and stands out on the card; black gives white. Always opaque.
	/// </summary>
	public static Color ReturnRibbonColor(Color cardColor)
	{
		float max = Mathf.Max(cardColor.r, Mathf.Max(cardColor.g, cardColor.b));
		if (max <= 0f)
		{
			return Color.white;
		}
		return new Color(cardColor.r / max, cardColor.g / max, cardColor.b / max, 1f);
	}

	/// <summary>
	/// The card colour darkened by factor (0.55 gives the detail panel, 0.7 its sub panel).
	/// Always opaque.
	/// </summary>
	public static Color ReturnPanelColor(Color cardColor, float factor)
	{
		return new Color(cardColor.r * factor, cardColor.g * factor, cardColor.b * factor, 1f);
	}

	/// <summary>
	/// The colour of in-game labels (cooldown and skill level): the ribbon colour a third of the
	/// way to white, so it reads on the dark game scene.
	/// </summary>
	public static Color LabelColor(Color cardColor)
	{
		return Color.Lerp(ReturnRibbonColor(cardColor), Color.white, 0.33f);
	}

	/// <summary>
	/// "RRGGBB" in upper-case hex without '#', for rich-text colour tags; alpha is left out.
	/// </summary>
	public static string ColorToHex(Color color)
	{
		return ToByte(color.r).ToString("X2") + ToByte(color.g).ToString("X2") + ToByte(color.b).ToString("X2");
	}

	static int ToByte(float channel)
	{
		return Mathf.Clamp(Mathf.RoundToInt(channel * 255f), 0, 255);
	}
}
