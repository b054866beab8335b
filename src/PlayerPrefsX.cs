/*
 * Keeps typed values in PlayerPrefs using only its int and string slots. Longs and int arrays are
 * written as invariant-culture text, so they read back the same under any locale.
 */
using UnityEngine;
using System;

/// <summary>
/// Typed helpers over PlayerPrefs: bools as 0/1 ints, longs as strings, int arrays as comma-separated strings.
/// </summary>
public static class PlayerPrefsX {

	public static void SetBool(string key, bool value){
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	public static bool GetBool(string key){
		// Any stored int other than 1, such as 2, reads as false.
		return PlayerPrefs.GetInt(key, 0) == 1;
	}

	public static bool GetBool(string key, bool defaultValue){
		if(!PlayerPrefs.HasKey(key)){
			return defaultValue;
		}
		return PlayerPrefs.GetInt(key) == 1;
	}

	public static void SetInt(string key, int value){
		PlayerPrefs.SetInt(key, value);
	}

	public static int GetInt(string key, int defaultValue){
		return PlayerPrefs.GetInt(key, defaultValue);
	}

	public static void SetLong(string key, long value){
		PlayerPrefs.SetString(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
	}

	public static long GetLong(string key){
		return GetLong(key, 0L);
	}

	public static long GetLong(string key, long defaultValue){
		long value;
		// Unparsable text yields defaultValue instead of throwing. For example,
		// 9223372036854775808, one past long.MaxValue, gives the default.
		if(!PlayerPrefs.HasKey(key) || !long.TryParse(PlayerPrefs.GetString(key), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out value)){
			return defaultValue;
		}
		return value;
	}

	public static void SetIntArray(string key, int[] value){
		// {3, -1, 20} is stored as 3,-1,20. An empty array becomes the empty string, which reads
		// back as empty.
		PlayerPrefs.SetString(key, string.Join(",", Array.ConvertAll(value, i => i.ToString(System.Globalization.CultureInfo.InvariantCulture))));
	}

	/// <summary>
	/// An empty array when nothing is stored under key.
	/// </summary>
	public static int[] GetIntArray(string key){
		if(!PlayerPrefs.HasKey(key)){
			return new int[0];
		}
		string stored = PlayerPrefs.GetString(key);
		if(stored.Length == 0){
			return new int[0];
		}
		// There is no fallback here: a piece that is not an integer, as in 1,,2, makes int.Parse
		// throw FormatException.
		return Array.ConvertAll(stored.Split(','), s => int.Parse(s, System.Globalization.CultureInfo.InvariantCulture));
	}

	/// <summary>
	/// When nothing is stored, an array of defaultSize filled with defaultValue.
	/// </summary>
	public static int[] GetIntArray(string key, int defaultValue, int defaultSize){
		// The defaults apply only when the key is absent. defaultValue 5 with defaultSize 3 gives
		// {5, 5, 5}, and a negative size throws OverflowException.
		if(!PlayerPrefs.HasKey(key)){
			int[] filled = new int[defaultSize];
			for(int i = 0; i < defaultSize; i++){
				filled[i] = defaultValue;
			}
			return filled;
		}
		return GetIntArray(key);
	}

	public static void SetString(string key, string value){
		PlayerPrefs.SetString(key, value);
	}

	public static string GetString(string key){
		return PlayerPrefs.GetString(key);
	}
}
