// Stand-in for Utf8Json (see README): parses with Newtonsoft.Json; untyped values come as Utf8Json gives them (numbers as double).
using System.Text;

namespace Utf8Json
{
	public static class JsonSerializer
	{
		public static T Deserialize<T>(byte[] bytes)
		{
			Newtonsoft.Json.Linq.JToken token = MiniJSON.Json.Parse(Encoding.UTF8.GetString(bytes));
			object tree = MiniJSON.Json.ToTree(token, false);
			return tree is T ? (T)tree : token.ToObject<T>();
		}
	}
}
