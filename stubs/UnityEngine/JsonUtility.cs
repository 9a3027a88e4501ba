// Part of the stand-in for the Unity engine (see README): it lets the game scripts run; it renders and simulates nothing.
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	// Hands on to Newtonsoft.Json with Unity's rules: public or [SerializeField] fields, no object references.
	public static class JsonUtility
	{
		class FieldsResolver : DefaultContractResolver
		{
			protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
			{
				List<JsonProperty> list = new List<JsonProperty>();
				foreach (FieldInfo f in Placeholders.Fields(type))
				{
					if (!Placeholders.IsInspectorField(f) || typeof(Object).IsAssignableFrom(f.FieldType) || typeof(Delegate).IsAssignableFrom(f.FieldType))
						continue;
					JsonProperty p = CreateProperty(f, memberSerialization);
					p.Readable = p.Writable = true;
					list.Add(p);
				}
				return list;
			}
		}

		static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new FieldsResolver() };

		public static string ToJson(object obj)
		{
			return JsonConvert.SerializeObject(obj, settings);
		}

		public static T FromJson<T>(string json)
		{
			return JsonConvert.DeserializeObject<T>(json, settings);
		}
	}
}
