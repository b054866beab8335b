using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Helpers TranslationManager uses: the language column of a localisation row, a random pick
/// among a key's variants and the filling of {name} parameters.
/// </summary>
public static class TranslationExtensions
{
	/// <summary>
	/// The column is picked by the language's name ("_EN", "_FR", ...), since the Languages enum
	/// and the row columns are in different orders.
	/// </summary>
	public static string GetStringForLanguage(this Google2u.LocalizationDBRow row, GoogleFuSingleton.Languages language)
	{
		return row.GetStringData("_" + language.ToString());
	}

	public static string GetStringForLanguage(this Google2u.CharacterClassLocalizationDBRow row, GoogleFuSingleton.Languages language)
	{
		return row.GetStringData("_" + language.ToString());
	}

	/// <summary>
	/// A random element, or default (null) for an empty list. Uses GRND.Range so picking a text
	/// does not disturb the seeded spawn stream.
	/// </summary>
	public static T GetRandom<T>(this IList<T> list)
	{
		if (list == null || list.Count == 0)
		{
			return default(T);
		}
		return list[GRND.Range(0, list.Count)];
	}

	/// <summary>
	/// Replaces every {key} in the text with its value, e.g. {time} with "3 hours".
	/// </summary>
	public static string ReplaceParameters(this string text, Dictionary<string, string> parameters)
	{
		if (text == null || parameters == null)
		{
			return text;
		}
		foreach (KeyValuePair<string, string> pair in parameters)
		{
			text = text.Replace("{" + pair.Key + "}", pair.Value ?? string.Empty);
		}
		return text;
	}
}
