// Stand-in for the Unity engine (UnityEngine): JsonUtility, the engine's serialization rules written as JSON.
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public static class JsonUtility
	{
		public static string ToJson(object obj) => ToJson(obj, false);
		public static string ToJson(object obj, bool prettyPrint)
		{
			if (obj == null) return "";
			Type t = obj.GetType();
			if (t.IsPrimitive || t == typeof(string) || t.IsEnum || obj is IEnumerable) return "{}";
			StringBuilder sb = new StringBuilder();
			WriteObject(sb, obj, prettyPrint, 0);
			return sb.ToString();
		}

		static void NewLine(StringBuilder sb, bool pretty, int indent)
		{
			if (pretty) sb.Append('\n').Append(' ', indent * 4);
		}

		static void WriteObject(StringBuilder sb, object obj, bool pretty, int indent)
		{
			FieldInfo[] fields = Serialization.Fields(obj.GetType());
			sb.Append('{');
			for (int i = 0; i < fields.Length; i++)
			{
				if (i > 0) sb.Append(',');
				NewLine(sb, pretty, indent + 1);
				WriteString(sb, fields[i].Name);
				sb.Append(pretty ? ": " : ":");
				WriteValue(sb, fields[i].GetValue(obj), fields[i].FieldType, pretty, indent + 1);
			}
			if (fields.Length > 0) NewLine(sb, pretty, indent);
			sb.Append('}');
		}

		static void WriteValue(StringBuilder sb, object v, Type type, bool pretty, int indent)
		{
			Type elem = Serialization.ElementType(type);
			if (elem != null)
			{
				sb.Append('[');
				int n = 0;
				if (v != null)
					foreach (object e in (IEnumerable)v)
					{
						if (n++ > 0) sb.Append(',');
						NewLine(sb, pretty, indent + 1);
						WriteValue(sb, e, elem, pretty, indent + 1);
					}
				if (n > 0) NewLine(sb, pretty, indent);
				sb.Append(']');
			}
			else if (type == typeof(string)) WriteString(sb, (string)v ?? "");
			else if (type == typeof(bool)) sb.Append((bool)v ? "true" : "false");
			else if (type.IsEnum) sb.Append(Convert.ToInt64(v, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
			else if (type == typeof(float)) sb.Append(Number(((float)v).ToString("R", CultureInfo.InvariantCulture)));
			else if (type == typeof(double)) sb.Append(Number(((double)v).ToString("R", CultureInfo.InvariantCulture)));
			else if (type == typeof(char)) sb.Append((int)(char)v);
			else if (type.IsPrimitive) sb.Append(Convert.ToString(v, CultureInfo.InvariantCulture));
			else if (typeof(Object).IsAssignableFrom(type))
			{
				sb.Append("{\"instanceID\":").Append(v is Object o && o ? o.GetInstanceID() : 0).Append('}');
			}
			else WriteObject(sb, v ?? Serialization.NewInstance(type), pretty, indent);
		}

		static string Number(string s) => s.IndexOfAny(new[] { '.', 'E', 'N', 'I' }) < 0 ? s + ".0" : s;

		static void WriteString(StringBuilder sb, string s)
		{
			sb.Append('"');
			foreach (char c in s)
			{
				switch (c)
				{
					case '"': sb.Append("\\\""); break;
					case '\\': sb.Append("\\\\"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					default:
						if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
						else sb.Append(c);
						break;
				}
			}
			sb.Append('"');
		}

		public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
		public static object FromJson(string json, Type type)
		{
			if (string.IsNullOrEmpty(json)) return null;
			if (typeof(Object).IsAssignableFrom(type))
				throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
			object obj = Serialization.NewInstance(type);
			FromJsonOverwrite(json, obj);
			return obj;
		}

		public static void FromJsonOverwrite(string json, object objectToOverwrite)
		{
			if (string.IsNullOrEmpty(json) || objectToOverwrite == null) return;
			JsonDocument doc;
			try { doc = JsonDocument.Parse(json); }
			catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message); }
			using (doc)
			{
				if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must represent an object type.");
				Populate(objectToOverwrite, doc.RootElement);
			}
		}

		static void Populate(object target, JsonElement el)
		{
			foreach (FieldInfo f in Serialization.Fields(target.GetType()))
				if (el.TryGetProperty(f.Name, out JsonElement v))
				{
					object current = f.GetValue(target);
					if (Read(v, f.FieldType, current, out object value)) f.SetValue(target, value);
				}
		}

		static bool Read(JsonElement v, Type type, object current, out object value)
		{
			value = null;
			Type elem = Serialization.ElementType(type);
			if (elem != null)
			{
				if (v.ValueKind != JsonValueKind.Array) return false;
				IList items = (IList)Activator.CreateInstance(typeof(System.Collections.Generic.List<>).MakeGenericType(elem));
				foreach (JsonElement e in v.EnumerateArray())
					items.Add(Read(e, elem, null, out object item) ? item : Default(elem));
				if (type.IsArray)
				{
					Array a = Array.CreateInstance(elem, items.Count);
					items.CopyTo(a, 0);
					value = a;
				}
				else value = items;
				return true;
			}
			if (type == typeof(string))
			{
				if (v.ValueKind != JsonValueKind.String) return false;
				value = v.GetString();
				return true;
			}
			if (type == typeof(bool))
			{
				if (v.ValueKind != JsonValueKind.True && v.ValueKind != JsonValueKind.False) return false;
				value = v.GetBoolean();
				return true;
			}
			if (type.IsEnum || type.IsPrimitive)
			{
				if (v.ValueKind != JsonValueKind.Number) return false;
				if (type.IsEnum) { value = Enum.ToObject(type, v.GetInt64()); return true; }
				if (type == typeof(float) || type == typeof(double)) value = Convert.ChangeType(v.GetDouble(), type, CultureInfo.InvariantCulture);
				else if (type == typeof(char)) value = (char)v.GetInt32();
				else value = Convert.ChangeType(v.TryGetInt64(out long l) ? l : (long)v.GetDouble(), type, CultureInfo.InvariantCulture);
				return true;
			}
			if (typeof(Object).IsAssignableFrom(type)) return false;
			if (v.ValueKind != JsonValueKind.Object) return false;
			object obj = current ?? Serialization.NewInstance(type);
			Populate(obj, v);
			value = obj;
			return true;
		}

		static object Default(Type t) => t.IsValueType ? Activator.CreateInstance(t) : null;
	}
}
