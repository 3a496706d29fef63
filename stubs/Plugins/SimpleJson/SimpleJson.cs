// Stand-in for the SimpleJson library: JsonObject, JsonArray and the SimpleJson.SimpleJson (de)serialiser, with the parsing and the writing handed to System.Text.Json.
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace SimpleJson
{
	/// <summary>
	/// A JSON object: names to values (JsonObject, JsonArray, string, long, double, bool or null).
	/// </summary>
	public class JsonObject : Dictionary<string, object>
	{
	}

	/// <summary>
	/// A JSON array.
	/// </summary>
	public class JsonArray : List<object>
	{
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

		// Writes text plainly (quotes as \", other characters as they are).
		static readonly JsonSerializerOptions sOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		/// <summary>
		/// Writes a value as JSON (dictionaries as objects, lists as arrays), by System.Text.Json.
		/// </summary>
		public static string SerializeObject(object json)
		{
			return JsonSerializer.Serialize(json, sOptions);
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
	}
}
