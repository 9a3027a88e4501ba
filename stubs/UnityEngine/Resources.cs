// Part of the stand-in for the Unity engine (see README): it lets the game scripts run; it renders and simulates nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// The assets are missing: every path gives a blank placeholder, the same one each time.
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}

		public static Object Load(string path, Type type)
		{
			string key = type.FullName + ":" + path;
			Object o;
			if (cache.TryGetValue(key, out o) && !Object.IsNull(o))
				return o;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(Object) || typeof(GameObject).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type))
			{
				string prefabKey = typeof(GameObject).FullName + ":" + path;
				GameObject prefab = cache.TryGetValue(prefabKey, out o) && !Object.IsNull(o) ? (GameObject)o : null;
				if (prefab == null)
				{
					prefab = Placeholders.Create(name);
					prefab.isAsset = true;
					cache[prefabKey] = prefab;
				}
				o = typeof(Component).IsAssignableFrom(type) ? prefab.GetComponent(type) : prefab;
			}
			else
				o = (Object)Placeholders.Blank(type, name);
			cache[key] = o;
			return o;
		}
	}
}
