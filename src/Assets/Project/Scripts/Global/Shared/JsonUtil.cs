/*
 * Converts between JSON text or UTF-8 bytes and plain .NET objects with System.Text.Json. Reading
 * walks a JsonDocument recursively into dictionaries, lists, strings, long or double, bool and
 * null. It gives null for empty input, malformed JSON or a root that is not an object. Writing
 * walks the value recursively with Utf8JsonWriter: primitives go by TypeCode, then any IDictionary
 * becomes an object, any other IEnumerable an array, and anything else its ToString text. The
 * Get*Value readers coerce whatever type a key holds, parsing strings with the invariant culture.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

// =============================================================================
// JSON helper. Values are read as MiniJSON gives them: Dictionary<string, object>,
// List<object>, long (integers), double (reals), string, bool and null.
// The Get*Value readers give 0, "", false or an empty list for a missing key.
// =============================================================================
public static class JsonUtil
{
	private static readonly JsonWriterOptions m_WriterOptions = new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

	#region Serialize / Deserialize
	public static string JsonSerialize(object obj)
	{
		return Encoding.UTF8.GetString(Write(obj));
	}

	public static Dictionary<string, object> JsonDeserialize(string json)
	{
		if (string.IsNullOrEmpty(json))
			return null;

		return ByteArrayToJsonObject(Encoding.UTF8.GetBytes(json));
	}

	public static byte[] JsonObjectToByteArray(Dictionary<string, object> dict)
	{
		return Write(dict);
	}

	public static Dictionary<string, object> ByteArrayToJsonObject(byte[] data)
	{
		if (data == null || data.Length == 0)
			return null;

		try
		{
			using (JsonDocument doc = JsonDocument.Parse(data))
			{
				// An array or scalar root does not cast to a dictionary, so it also yields null.
				return ToObject(doc.RootElement) as Dictionary<string, object>;
			}
		}
		catch (JsonException)
		{
			// Malformed JSON gives null, as empty input does.
			return null;
		}
	}

	public static byte[] ObjectListToByteArray(List<object> list)
	{
		if (list == null)
			return null;

		// Each element becomes one byte through ToLong and a cast that keeps the low 8 bits, so
		// 256 becomes 0 and -1 becomes 255.
		byte[] bytes = new byte[list.Count];
		for (int i = 0; i < list.Count; i++)
			bytes[i] = (byte) ToLong(list[i]);

		return bytes;
	}

	private static object ToObject(JsonElement element)
	{
		switch (element.ValueKind)
		{
			case JsonValueKind.Object:
				Dictionary<string, object> dict = new Dictionary<string, object>();
				foreach (JsonProperty property in element.EnumerateObject())
					dict[property.Name] = ToObject(property.Value);
				return dict;

			case JsonValueKind.Array:
				List<object> list = new List<object>();
				foreach (JsonElement item in element.EnumerateArray())
					list.Add(ToObject(item));
				return list;

			case JsonValueKind.String:
				return element.GetString();

			case JsonValueKind.Number:
				long longValue;
				// Whole numbers within Int64 come back as long; 1.5 and integers beyond Int64 come
				// back as double.
				if (element.TryGetInt64(out longValue))
					return longValue;
				return element.GetDouble();

			case JsonValueKind.True:
				return true;

			case JsonValueKind.False:
				return false;

			default:
				return null;
		}
	}

	private static byte[] Write(object obj)
	{
		using (MemoryStream stream = new MemoryStream())
		{
			using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, m_WriterOptions))
			{
				WriteValue(writer, obj);
			}
			// ToArray runs after the writer's using block, whose Dispose flushes the buffered
			// output into the stream.
			return stream.ToArray();
		}
	}

	private static void WriteValue(Utf8JsonWriter writer, object value)
	{
		// GetTypeCode gives Empty for null, so null writes JSON null. Enums report their
		// underlying integer code, so they are written as numbers.
		switch (Convert.GetTypeCode(value))
		{
			case TypeCode.Empty:
			case TypeCode.DBNull:
				writer.WriteNullValue();
				return;

			case TypeCode.Boolean:
				writer.WriteBooleanValue((bool) value);
				return;

			case TypeCode.String:
			case TypeCode.Char:
				writer.WriteStringValue(value.ToString());
				return;

			case TypeCode.SByte:
			case TypeCode.Byte:
			case TypeCode.Int16:
			case TypeCode.UInt16:
			case TypeCode.Int32:
			case TypeCode.UInt32:
			case TypeCode.Int64:
				// Signed values, and unsigned ones up to 32 bits, fit in Int64; UInt64 has its own
				// case because values above Int64.MaxValue would overflow.
				writer.WriteNumberValue(Convert.ToInt64(value, CultureInfo.InvariantCulture));
				return;

			case TypeCode.UInt64:
				writer.WriteNumberValue(Convert.ToUInt64(value, CultureInfo.InvariantCulture));
				return;

			case TypeCode.Single:
			case TypeCode.Double:
			case TypeCode.Decimal:
				double doubleValue = Convert.ToDouble(value, CultureInfo.InvariantCulture);
				// JSON has no NaN or infinity, so these values are written as null.
				if (double.IsNaN(doubleValue) || double.IsInfinity(doubleValue))
					writer.WriteNullValue();
				else if (value is float)
					writer.WriteNumberValue((float) value);
				else
					writer.WriteNumberValue(doubleValue);
				return;
		}

		IDictionary dict = value as IDictionary;
		if (dict != null)
		{
			writer.WriteStartObject();
			foreach (DictionaryEntry entry in dict)
			{
				// Keys of any type are written as their invariant-culture text, so an int key 5
				// becomes "5".
				writer.WritePropertyName(Convert.ToString(entry.Key, CultureInfo.InvariantCulture));
				WriteValue(writer, entry.Value);
			}
			writer.WriteEndObject();
			return;
		}

		// This check comes after IDictionary, so dictionaries become objects; strings never reach
		// it because TypeCode.String is handled above.
		IEnumerable list = value as IEnumerable;
		if (list != null)
		{
			writer.WriteStartArray();
			foreach (object item in list)
				WriteValue(writer, item);
			writer.WriteEndArray();
			return;
		}

		// Other values, such as a DateTime, are written as their ToString text.
		writer.WriteStringValue(value.ToString());
	}
	#endregion

	#region Value readers
	public static int GetIntValue(Dictionary<string, object> dict, string key)
	{
		// The long is cast unchecked, so values outside the int range wrap; a missing key gives 0.
		return (int) GetLongValue(dict, key);
	}

	public static short GetShortValue(Dictionary<string, object> dict, string key)
	{
		return (short) GetLongValue(dict, key);
	}

	public static long GetLongValue(Dictionary<string, object> dict, string key)
	{
		object value;
		return TryGetValue(dict, key, out value) ? ToLong(value) : 0;
	}

	public static float GetFloatValue(Dictionary<string, object> dict, string key)
	{
		return GetFloatValue(dict, key, 0.0f);
	}

	public static float GetFloatValue(Dictionary<string, object> dict, string key, float defaultValue)
	{
		object value;
		// The default applies only when the key is absent or null; an unparsable string still
		// gives 0.
		return TryGetValue(dict, key, out value) ? (float) ToDouble(value) : defaultValue;
	}

	public static float GetFloatValue(object value)
	{
		return (float) ToDouble(value);
	}

	public static bool GetBoolValue(Dictionary<string, object> dict, string key)
	{
		object value;
		if (TryGetValue(dict, key, out value) == false)
			return false;

		if (value is bool)
			return (bool) value;

		string str = value as string;
		if (str != null)
			return str.Equals("true", StringComparison.OrdinalIgnoreCase) || str == "1";

		// Other values are true when nonzero; a double 0.4 truncates to 0 and is false.
		return ToLong(value) != 0;
	}

	public static string GetStringValue(Dictionary<string, object> dict, string key)
	{
		object value;
		if (TryGetValue(dict, key, out value) == false)
			return string.Empty;

		return Convert.ToString(value, CultureInfo.InvariantCulture);
	}

	public static List<object> GetListValue(Dictionary<string, object> dict, string key)
	{
		object value;
		TryGetValue(dict, key, out value);
		// A value of another type, such as a dictionary, also yields a new empty list.
		return (value as List<object>) ?? new List<object>();
	}

	private static bool TryGetValue(Dictionary<string, object> dict, string key, out object value)
	{
		value = null;
		// A key that is present but holds null counts as missing, so the readers return their
		// defaults.
		return dict != null && key != null && dict.TryGetValue(key, out value) && value != null;
	}

	private static long ToLong(object value)
	{
		if (value is double)
			return (long) (double) value;
		if (value is float)
			return (long) (float) value;

		string str = value as string;
		if (str != null)
		{
			long result;
			// Integer text parses directly; text such as "2.5" falls back to the double parse and
			// truncates to 2, and unparsable text ends as 0.
			return long.TryParse(str, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : (long) ToDouble(str);
		}

		try
		{
			// Covers bool, long and other IConvertible values; a dictionary or list cannot
			// convert, so it gives 0.
			return Convert.ToInt64(value, CultureInfo.InvariantCulture);
		}
		catch (Exception)
		{
			return 0;
		}
	}

	private static double ToDouble(object value)
	{
		string str = value as string;
		if (str != null)
		{
			double result;
			return double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0.0;
		}

		try
		{
			return Convert.ToDouble(value, CultureInfo.InvariantCulture);
		}
		catch (Exception)
		{
			return 0.0;
		}
	}
	#endregion
}
