// Stand-in for the SimpleJson library: JsonObject, JsonArray and the SimpleJson.SimpleJson (de)serialiser, with the parsing handed to System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace SimpleJson
{
	/// <summary>
	/// A JSON object: names to values (JsonObject, JsonArray, string, long, double, bool or null).
	/// ToString gives its JSON.
	/// </summary>
	public class JsonObject : Dictionary<string, object>
	{
		public JsonObject()
		{
		}

		public JsonObject(IDictionary<string, object> source) : base(source)
		{
		}

		public override string ToString()
		{
			return SimpleJson.SerializeObject(this);
		}
	}

	/// <summary>
	/// A JSON array. ToString gives its JSON.
	/// </summary>
	public class JsonArray : List<object>
	{
		public JsonArray()
		{
		}

		public JsonArray(IEnumerable<object> source) : base(source)
		{
		}

		public override string ToString()
		{
			return SimpleJson.SerializeObject(this);
		}
	}

	public static class SimpleJson
	{
		/// <summary>
		/// Parses JSON text. Objects become JsonObject, arrays JsonArray, integral numbers long,
		/// other numbers double. Throws on text that is not JSON.
		/// </summary>
		public static object DeserializeObject(string json)
		{
			object result;
			if (!TryDeserializeObject(json, out result))
			{
				throw new System.Runtime.Serialization.SerializationException("Invalid JSON string");
			}
			return result;
		}

		/// <summary>
		/// Parses JSON text; false (and a null result) when it is not JSON.
		/// </summary>
		public static bool TryDeserializeObject(string json, out object obj)
		{
			obj = null;
			if (json == null)
			{
				return false;
			}
			try
			{
				using (JsonDocument document = JsonDocument.Parse(json))
				{
					obj = Convert(document.RootElement);
				}
				return true;
			}
			catch (JsonException)
			{
				obj = null;
				return false;
			}
		}

		/// <summary>
		/// Writes a value as JSON: dictionaries as objects, other enumerables as arrays, strings,
		/// numbers, bools and null.
		/// </summary>
		public static string SerializeObject(object json)
		{
			StringBuilder builder = new StringBuilder();
			WriteValue(builder, json);
			return builder.ToString();
		}

		static object Convert(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
				{
					JsonObject result = new JsonObject();
					foreach (JsonProperty property in element.EnumerateObject())
					{
						result[property.Name] = Convert(property.Value);
					}
					return result;
				}
				case JsonValueKind.Array:
				{
					JsonArray result = new JsonArray();
					foreach (JsonElement item in element.EnumerateArray())
					{
						result.Add(Convert(item));
					}
					return result;
				}
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
				{
					long integral;
					if (element.TryGetInt64(out integral))
					{
						return integral;
					}
					return element.GetDouble();
				}
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}

		static void WriteValue(StringBuilder builder, object value)
		{
			if (value == null)
			{
				builder.Append("null");
			}
			else if (value is string)
			{
				WriteString(builder, (string)value);
			}
			else if (value is char)
			{
				WriteString(builder, value.ToString());
			}
			else if (value is bool)
			{
				builder.Append((bool)value ? "true" : "false");
			}
			else if (value is float)
			{
				WriteReal(builder, (float)value, ((float)value).ToString("R", CultureInfo.InvariantCulture));
			}
			else if (value is double)
			{
				WriteReal(builder, (double)value, ((double)value).ToString("R", CultureInfo.InvariantCulture));
			}
			else if (value is Enum)
			{
				builder.Append(System.Convert.ToInt64(value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture));
			}
			else if (value is IConvertible && IsNumber((IConvertible)value))
			{
				builder.Append(((IConvertible)value).ToString(CultureInfo.InvariantCulture));
			}
			else if (value is IDictionary)
			{
				IDictionary dictionary = (IDictionary)value;
				builder.Append('{');
				bool first = true;
				foreach (DictionaryEntry entry in dictionary)
				{
					if (!first)
					{
						builder.Append(',');
					}
					first = false;
					WriteString(builder, System.Convert.ToString(entry.Key, CultureInfo.InvariantCulture));
					builder.Append(':');
					WriteValue(builder, entry.Value);
				}
				builder.Append('}');
			}
			else if (value is IEnumerable)
			{
				builder.Append('[');
				bool first = true;
				foreach (object item in (IEnumerable)value)
				{
					if (!first)
					{
						builder.Append(',');
					}
					first = false;
					WriteValue(builder, item);
				}
				builder.Append(']');
			}
			else
			{
				WriteString(builder, value.ToString());
			}
		}

		static bool IsNumber(IConvertible value)
		{
			switch (value.GetTypeCode())
			{
				case TypeCode.SByte:
				case TypeCode.Byte:
				case TypeCode.Int16:
				case TypeCode.UInt16:
				case TypeCode.Int32:
				case TypeCode.UInt32:
				case TypeCode.Int64:
				case TypeCode.UInt64:
				case TypeCode.Decimal:
					return true;
				default:
					return false;
			}
		}

		static void WriteReal(StringBuilder builder, double value, string text)
		{
			// JSON has no NaN or infinities.
			if (double.IsNaN(value) || double.IsInfinity(value))
			{
				builder.Append("null");
			}
			else
			{
				builder.Append(text);
			}
		}

		static void WriteString(StringBuilder builder, string text)
		{
			builder.Append('"');
			foreach (char c in text)
			{
				switch (c)
				{
					case '"': builder.Append("\\\""); break;
					case '\\': builder.Append("\\\\"); break;
					case '\b': builder.Append("\\b"); break;
					case '\f': builder.Append("\\f"); break;
					case '\n': builder.Append("\\n"); break;
					case '\r': builder.Append("\\r"); break;
					case '\t': builder.Append("\\t"); break;
					default:
						if (c < ' ')
						{
							builder.Append("\\u");
							builder.Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
						}
						else
						{
							builder.Append(c);
						}
						break;
				}
			}
			builder.Append('"');
		}
	}
}
