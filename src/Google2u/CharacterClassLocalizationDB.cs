/*
 * Holds localized character-class text as rows of five language columns (EN, FR, DE, IT, ES) and
 * lets callers look a row up by enum value or by name. Rows are appended through AddRowGeneric. A
 * row's identity is only its position in Rows, so lookups by rowIds read Rows[(int)id], and
 * lookups by string first parse the name into rowIds. Within a row, text is read by column index
 * 0-4 or by column id such as "_FR". The rowIds enum and the rowNames array carry the same row
 * names, and Clear empties the table.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Google2u {
	/// <summary>
	/// One localization row: five strings, one per language column, readable by index, by column id
	/// or through the indexer.
	/// </summary>
	[System.Serializable]
	public class CharacterClassLocalizationDBRow : IGoogle2uRow
	{
		/// <summary>
		/// Public per-language fields, read by GetStringDataByIndex, GetStringData and ToString.
		/// </summary>
		public string _EN;
		public string _FR;
		public string _DE;
		public string _IT;
		public string _ES;

		/// <summary>
		/// Each language string is trimmed of surrounding whitespace before it is stored. The row
		/// keeps no id of its own; its meaning comes from its position in
		/// CharacterClassLocalizationDB.Rows.
		/// </summary>
		public CharacterClassLocalizationDBRow(string __GOOGLEFU_ID, string __EN,string __FR,string __DE,string __IT,string __ES)
		{
			_EN = __EN.Trim();
			_FR = __FR.Trim();
			_DE = __DE.Trim();
			_IT = __IT.Trim();
			_ES = __ES.Trim();
		}

		/// <summary>
		/// Column count, matching the five indices 0 to 4 that GetStringDataByIndex accepts.
		/// </summary>
		public int Length{get{return 5;}}
		/// <summary>
		/// Forwards to GetStringDataByIndex, so row[2] returns _DE and row[4] returns _ES.
		/// </summary>
		public string this[int i]{get{ return GetStringDataByIndex(i);}}

		public string GetStringDataByIndex(int index)
		{
			string data = string.Empty;

			// Indices follow the column order EN, FR, DE, IT, ES. Any other index, such as 5 or
			// -1, leaves data empty, so an empty string is returned.
			switch(index)
			{
				case 0:
					data = _EN.ToString();
					break;
				case 1:
					data = _FR.ToString();
					break;
				case 2:
					data = _DE.ToString();
					break;
				case 3:
					data = _IT.ToString();
					break;
				case 4:
					data = _ES.ToString();
					break;
			}

			return data;
		}
		
		public string GetStringData(string colID)
		{
			string data = string.Empty;

			// Column ids include the leading underscore and must match case exactly. "_IT" returns
			// _IT, while "IT" or "_it" fall through every case and return an empty string.
			switch(colID)
			{
				case "_EN":
					data = _EN.ToString();
					break;
				case "_FR":
					data = _FR.ToString();
					break;
				case "_DE":
					data = _DE.ToString();
					break;
				case "_IT":
					data = _IT.ToString();
					break;
				case "_ES":
					data = _ES.ToString();
					break;
			}

			return data;
		}

		/// <summary>
		/// Builds one line listing every column as "{_EN : text} " and so on, with a trailing space
		/// after the last brace.
		/// </summary>
		public override string ToString()
		{
			string data = string.Empty;

			data += "{_EN : " + _EN.ToString() + "} ";
			data += "{_FR : " + _FR.ToString() + "} ";
			data += "{_DE : " + _DE.ToString() + "} ";
			data += "{_IT : " + _IT.ToString() + "} ";
			data += "{_ES : " + _ES.ToString() + "} ";

			return data;
		}
	}

	/// <summary>
	/// Component that holds the full table. Rows is addressed by position, so row i must hold the
	/// text for the rowIds value i.
	/// </summary>
	public class CharacterClassLocalizationDB : Google2uComponentBase, IGoogle2uDB {
		/// <summary>
		/// Ids run without gaps from 0 up to 256, grouped per class: a class_N header followed by
		/// that class's entries. Group sizes differ: class_2 = 10 is followed by condition, action
		/// and scene rows, while class_4 = 34 goes straight to class4_info_locked = 35. An id
		/// therefore cannot be computed from a class number.
		/// </summary>
		public enum rowIds : int
		{
			class_info_generic_superpower_hint = 0,
			class_1 = 1,
			class1_info_locked = 2,
			class1_info = 3,
			class1_info_superpower = 4,
			class1_info_superpower_hint = 5,
			class1_char0_info = 6,
			class1_char1_info = 7,
			class1_char2_info = 8,
			class1_char3_info = 9,
			class_2 = 10,
			class2_condition = 11,
			class2_action = 12,
			class2_scene = 13,
			class2_info_locked = 14,
			class2_info = 15,
			class2_info_superpower = 16,
			class2_info_superpower_hint = 17,
			class2_char0_info = 18,
			class2_char1_info = 19,
			class2_char2_info = 20,
			class2_char3_info = 21,
			class_3 = 22,
			class3_condition = 23,
			class3_action = 24,
			class3_scene = 25,
			class3_info_locked = 26,
			class3_info = 27,
			class3_info_superpower = 28,
			class3_info_superpower_hint = 29,
			class3_char0_info = 30,
			class3_char1_info = 31,
			class3_char2_info = 32,
			class3_char3_info = 33,
			class_4 = 34,
			class4_info_locked = 35,
			class4_info = 36,
			class4_info_superpower = 37,
			class4_info_superpower_hint = 38,
			class4_char0_info = 39,
			class4_char1_info = 40,
			class4_char2_info = 41,
			class4_char3_info = 42,
			class_5 = 43,
			class5_info_locked = 44,
			class5_info = 45,
			class5_info_superpower = 46,
			class5_info_superpower_hint = 47,
			class5_char0_info = 48,
			class5_char1_info = 49,
			class5_char2_info = 50,
			class5_char3_info = 51,
			class_6 = 52,
			class6_info_locked = 53,
			class6_info = 54,
			class6_info_superpower = 55,
			class6_info_superpower_hint = 56,
			class6_char0_info = 57,
			class6_char1_info = 58,
			class6_char2_info = 59,
			class6_char3_info = 60,
			class_7 = 61,
			class7_info_locked = 62,
			class7_info = 63,
			class7_info_superpower = 64,
			class7_info_superpower_hint = 65,
			class7_char0_info = 66,
			class7_char1_info = 67,
			class7_char2_info = 68,
			class7_char3_info = 69,
			class_8 = 70,
			class8_info_locked = 71,
			class8_info = 72,
			class8_info_superpower = 73,
			class8_info_superpower_hint = 74,
			class8_char0_info = 75,
			class8_char1_info = 76,
			class8_char2_info = 77,
			class8_char3_info = 78,
			class_9 = 79,
			class9_scene = 80,
			class9_info_locked = 81,
			class9_info = 82,
			class9_info_superpower = 83,
			class9_info_superpower_hint = 84,
			class9_char0_info = 85,
			class9_char1_info = 86,
			class9_char2_info = 87,
			class9_char3_info = 88,
			class_10 = 89,
			class10_condition = 90,
			class10_action = 91,
			class10_scene = 92,
			class10_info_locked = 93,
			class10_info = 94,
			class10_info_superpower = 95,
			class10_info_superpower_hint = 96,
			class10_char0_info = 97,
			class10_char1_info = 98,
			class10_char2_info = 99,
			class10_char3_info = 100,
			class_11 = 101,
			class11_action = 102,
			class11_scene = 103,
			class11_info_locked = 104,
			class11_info = 105,
			class11_info_superpower = 106,
			class11_info_superpower_hint = 107,
			class11_char0_info = 108,
			class11_char1_info = 109,
			class11_char2_info = 110,
			class11_char3_info = 111,
			class_12 = 112,
			class12_action = 113,
			class12_info_locked = 114,
			class12_info = 115,
			class12_info_superpower = 116,
			class12_info_superpower_hint = 117,
			class12_char0_info = 118,
			class12_char1_info = 119,
			class12_char2_info = 120,
			class12_char3_info = 121,
			class_13 = 122,
			class13_scene = 123,
			class13_info_locked = 124,
			class13_info = 125,
			class13_info_superpower = 126,
			class13_info_superpower_hint = 127,
			class13_char0_info = 128,
			class13_char1_info = 129,
			class13_char2_info = 130,
			class13_char3_info = 131,
			class_14 = 132,
			class14_action = 133,
			class14_info_locked = 134,
			class14_info = 135,
			class14_info_superpower = 136,
			class14_info_superpower_hint = 137,
			class14_char0_info = 138,
			class14_char1_info = 139,
			class14_char2_info = 140,
			class14_char3_info = 141,
			class_15 = 142,
			class15_info_locked = 143,
			class15_info = 144,
			class15_info_superpower = 145,
			class15_info_superpower_hint = 146,
			class15_char0_info = 147,
			class15_char1_info = 148,
			class15_char2_info = 149,
			class15_char3_info = 150,
			class_16 = 151,
			class16_condition = 152,
			class16_action = 153,
			class16_info_locked = 154,
			class16_info = 155,
			class16_info_superpower = 156,
			class16_info_superpower_hint = 157,
			class16_char0_info = 158,
			class16_char1_info = 159,
			class16_char2_info = 160,
			class16_char3_info = 161,
			class_17 = 162,
			class17_condition = 163,
			class17_action = 164,
			class17_scene = 165,
			class17_info_locked = 166,
			class17_info = 167,
			class17_info_superpower = 168,
			class17_info_superpower_hint = 169,
			class17_char0_info = 170,
			class17_char1_info = 171,
			class17_char2_info = 172,
			class17_char3_info = 173,
			class_18 = 174,
			class18_condition = 175,
			class18_action = 176,
			class18_scene = 177,
			class18_info_locked = 178,
			class18_info = 179,
			class18_info_superpower = 180,
			class18_info_superpower_hint = 181,
			class18_char0_info = 182,
			class18_char1_info = 183,
			class18_char2_info = 184,
			class18_char3_info = 185,
			class_19 = 186,
			class19_condition = 187,
			class19_info_locked = 188,
			class19_info = 189,
			class19_info_superpower = 190,
			class19_info_superpower_hint = 191,
			class19_char0_info = 192,
			class19_char1_info = 193,
			class19_char2_info = 194,
			class19_char3_info = 195,
			class_20 = 196,
			class20_condition = 197,
			class20_info_locked = 198,
			class20_info = 199,
			class20_info_superpower = 200,
			class20_info_superpower_hint = 201,
			class20_char0_info = 202,
			class20_char1_info = 203,
			class20_char2_info = 204,
			class20_char3_info = 205,
			class_21 = 206,
			class21_condition = 207,
			class21_info_locked = 208,
			class21_info = 209,
			class21_info_superpower = 210,
			class21_info_superpower_hint = 211,
			class21_char0_info = 212,
			class21_char1_info = 213,
			class21_char2_info = 214,
			class21_char3_info = 215,
			class_22 = 216,
			class22_condition = 217,
			class22_scene = 218,
			class22_info_locked = 219,
			class22_info = 220,
			class22_info_superpower = 221,
			class22_info_superpower_hint = 222,
			class22_char0_info = 223,
			class22_char1_info = 224,
			class22_char2_info = 225,
			class22_char3_info = 226,
			class_23 = 227,
			class23_condition = 228,
			class23_info_locked = 229,
			class23_info = 230,
			class23_info_superpower = 231,
			class23_info_superpower_hint = 232,
			class23_char0_info = 233,
			class23_char1_info = 234,
			class23_char2_info = 235,
			class23_char3_info = 236,
			class_24 = 237,
			class24_condition = 238,
			class24_info_locked = 239,
			class24_info = 240,
			class24_info_superpower = 241,
			class24_info_superpower_hint = 242,
			class24_char0_info = 243,
			class24_char1_info = 244,
			class24_char2_info = 245,
			class24_char3_info = 246,
			class_25 = 247,
			class25_condition = 248,
			class25_info_locked = 249,
			class25_info = 250,
			class25_info_superpower = 251,
			class25_info_superpower_hint = 252,
			class25_char0_info = 253,
			class25_char1_info = 254,
			class25_char2_info = 255,
			class25_char3_info = 256,
		}
		/// <summary>
		/// Holds the rowIds names in the same order, so rowNames[i] names the row with id i; for
		/// example, rowNames[3] is "class1_info", matching class1_info = 3. A row added to the enum
		/// needs its name at the same position here.
		/// </summary>
		public string[] rowNames = new string[] {"class_info_generic_superpower_hint","class_1","class1_info_locked","class1_info","class1_info_superpower","class1_info_superpower_hint","class1_char0_info","class1_char1_info","class1_char2_info","class1_char3_info","class_2","class2_condition","class2_action","class2_scene","class2_info_locked","class2_info","class2_info_superpower","class2_info_superpower_hint","class2_char0_info","class2_char1_info","class2_char2_info","class2_char3_info","class_3","class3_condition","class3_action","class3_scene","class3_info_locked","class3_info","class3_info_superpower","class3_info_superpower_hint","class3_char0_info","class3_char1_info","class3_char2_info","class3_char3_info","class_4","class4_info_locked","class4_info","class4_info_superpower","class4_info_superpower_hint","class4_char0_info","class4_char1_info","class4_char2_info","class4_char3_info","class_5","class5_info_locked","class5_info","class5_info_superpower","class5_info_superpower_hint","class5_char0_info","class5_char1_info","class5_char2_info","class5_char3_info","class_6","class6_info_locked","class6_info","class6_info_superpower","class6_info_superpower_hint","class6_char0_info","class6_char1_info","class6_char2_info","class6_char3_info","class_7","class7_info_locked","class7_info","class7_info_superpower","class7_info_superpower_hint","class7_char0_info","class7_char1_info","class7_char2_info","class7_char3_info","class_8","class8_info_locked","class8_info","class8_info_superpower","class8_info_superpower_hint","class8_char0_info","class8_char1_info","class8_char2_info","class8_char3_info","class_9","class9_scene","class9_info_locked","class9_info","class9_info_superpower","class9_info_superpower_hint","class9_char0_info","class9_char1_info","class9_char2_info","class9_char3_info","class_10","class10_condition","class10_action","class10_scene","class10_info_locked","class10_info","class10_info_superpower","class10_info_superpower_hint","class10_char0_info","class10_char1_info","class10_char2_info","class10_char3_info","class_11","class11_action","class11_scene","class11_info_locked","class11_info","class11_info_superpower","class11_info_superpower_hint","class11_char0_info","class11_char1_info","class11_char2_info","class11_char3_info","class_12","class12_action","class12_info_locked","class12_info","class12_info_superpower","class12_info_superpower_hint","class12_char0_info","class12_char1_info","class12_char2_info","class12_char3_info","class_13","class13_scene","class13_info_locked","class13_info","class13_info_superpower","class13_info_superpower_hint","class13_char0_info","class13_char1_info","class13_char2_info","class13_char3_info","class_14","class14_action","class14_info_locked","class14_info","class14_info_superpower","class14_info_superpower_hint","class14_char0_info","class14_char1_info","class14_char2_info","class14_char3_info","class_15","class15_info_locked","class15_info","class15_info_superpower","class15_info_superpower_hint","class15_char0_info","class15_char1_info","class15_char2_info","class15_char3_info","class_16","class16_condition","class16_action","class16_info_locked","class16_info","class16_info_superpower","class16_info_superpower_hint","class16_char0_info","class16_char1_info","class16_char2_info","class16_char3_info","class_17","class17_condition","class17_action","class17_scene","class17_info_locked","class17_info","class17_info_superpower","class17_info_superpower_hint","class17_char0_info","class17_char1_info","class17_char2_info","class17_char3_info","class_18","class18_condition","class18_action","class18_scene","class18_info_locked","class18_info","class18_info_superpower","class18_info_superpower_hint","class18_char0_info","class18_char1_info","class18_char2_info","class18_char3_info","class_19","class19_condition","class19_info_locked","class19_info","class19_info_superpower","class19_info_superpower_hint","class19_char0_info","class19_char1_info","class19_char2_info","class19_char3_info","class_20","class20_condition","class20_info_locked","class20_info","class20_info_superpower","class20_info_superpower_hint","class20_char0_info","class20_char1_info","class20_char2_info","class20_char3_info","class_21","class21_condition","class21_info_locked","class21_info","class21_info_superpower","class21_info_superpower_hint","class21_char0_info","class21_char1_info","class21_char2_info","class21_char3_info","class_22","class22_condition","class22_scene","class22_info_locked","class22_info","class22_info_superpower","class22_info_superpower_hint","class22_char0_info","class22_char1_info","class22_char2_info","class22_char3_info","class_23","class23_condition","class23_info_locked","class23_info","class23_info_superpower","class23_info_superpower_hint","class23_char0_info","class23_char1_info","class23_char2_info","class23_char3_info","class_24","class24_condition","class24_info_locked","class24_info","class24_info_superpower","class24_info_superpower_hint","class24_char0_info","class24_char1_info","class24_char2_info","class24_char3_info","class_25","class25_condition","class25_info_locked","class25_info","class25_info_superpower","class25_info_superpower_hint","class25_char0_info","class25_char1_info","class25_char2_info","class25_char3_info"};
		/// <summary>
		/// Row storage; its order decides which row each rowIds value reads.
		/// </summary>
		public List<CharacterClassLocalizationDBRow> Rows = new List<CharacterClassLocalizationDBRow>();
		
		/// <summary>
		/// Expects at least six entries: input[0] is the row id column, and input[1] to input[5]
		/// are EN, FR, DE, IT and ES. Each call appends, so rows must arrive in rowIds order.
		/// Calling it again without Clear adds rows after the existing ones, and the ids keep
		/// pointing at the first set.
		/// </summary>
		public override void AddRowGeneric(List<string> input)
		{
			Rows.Add(new CharacterClassLocalizationDBRow(input[0],input[1],input[2],input[3],input[4],input[5]));
		}
		
		/// <summary>
		/// Empties Rows; until rows are added again, no id has a row to read.
		/// </summary>
		public override void Clear(){
			Rows.Clear();
		}
		
		public IGoogle2uRow GetGenRow(string in_RowString)
		{
			IGoogle2uRow result = null;
			
			try
			{
				// The name is parsed case-sensitively into rowIds, and the enum value is used as
				// the list index. Enum.Parse also accepts a numeric string, so "3" reads Rows[3]
				// like "class1_info".
				result = Rows[(int)System.Enum.Parse(typeof(rowIds), in_RowString)];
			}
			catch(System.ArgumentException)
			{
				// A name outside rowIds, or a null name, is logged here, and null is returned.
				Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
			}
			
			return result;
		}
		
		/// <summary>
		/// Returns the row through the IGoogle2uRow interface with no parsing, because the enum
		/// value is the index itself; rowIds.class2_info reads Rows[15].
		/// </summary>
		public IGoogle2uRow GetGenRow(rowIds in_RowID)
		{
			IGoogle2uRow result = null;
			
			try
			{
				result = Rows[(int)in_RowID];
			}
			catch(System.Collections.Generic.KeyNotFoundException ex)
			{
				Debug.LogError(in_RowID + " not found: " + ex.Message);
			}
			
			return result;
		}
		
		/// <summary>
		/// Same lookup as GetGenRow(rowIds), but typed as the concrete row, so callers can read _EN
		/// and the other fields directly.
		/// </summary>
		public CharacterClassLocalizationDBRow GetRow(rowIds in_RowID)
		{
			CharacterClassLocalizationDBRow result = null;
			
			try
			{
				result = Rows[(int)in_RowID];
			}
			catch(System.Collections.Generic.KeyNotFoundException ex)
			{
				Debug.LogError(in_RowID + " not found: " + ex.Message);
			}
			
			return result;
		}
		
		/// <summary>
		/// String form of GetRow: "class1_info" parses to 3 and returns Rows[3], while a name that
		/// is not a rowIds member is logged and yields null.
		/// </summary>
		public CharacterClassLocalizationDBRow GetRow(string in_RowString)
		{
			CharacterClassLocalizationDBRow result = null;
			
			try
			{
				result = Rows[(int)System.Enum.Parse(typeof(rowIds), in_RowString)];
			}
			catch(System.ArgumentException)
			{
				Debug.LogError(in_RowString + " is not a member of the rowIds enumeration.");
			}
			
			return result;
		}
		
	}

}
