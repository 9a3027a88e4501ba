// Stand-in for MiniJSON (see README): parses and writes with Newtonsoft.Json into MiniJSON's trees.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiniJSON
{
	public static class Json
	{
		/// <summary>
		/// Gives Dictionary&lt;string, object&gt;, List&lt;object&gt;, long, double, string, bool or
		/// null; null for text that is not JSON.
		/// </summary>
		public static object Deserialize(string json)
		{
			if (json == null)
				return null;
			try
			{
				return ToTree(Parse(json), true);
			}
			catch (JsonException)
			{
				return null;
			}
		}

		public static string Serialize(object obj)
		{
			return JsonConvert.SerializeObject(obj);
		}

		internal static JToken Parse(string json)
		{
			using (JsonTextReader reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None })
			{
				JToken token = JToken.ReadFrom(reader);
				if (reader.Read() && reader.TokenType != JsonToken.Comment)
					throw new JsonReaderException("Text after the JSON value.");
				return token;
			}
		}

		/// <summary>
		/// Whole numbers become long when longs is set, all other numbers double.
		/// </summary>
		internal static object ToTree(JToken token, bool longs)
		{
			switch (token.Type)
			{
				case JTokenType.Object:
					return ((JObject)token).Properties().ToDictionary(p => p.Name, p => ToTree(p.Value, longs));
				case JTokenType.Array:
					return token.Select(t => ToTree(t, longs)).ToList();
				case JTokenType.Integer:
					return longs ? (object)token.Value<long>() : token.Value<double>();
				case JTokenType.Float:
					return token.Value<double>();
				case JTokenType.Boolean:
					return token.Value<bool>();
				case JTokenType.Null:
					return null;
				default:
					return (string)token;
			}
		}
	}
}
