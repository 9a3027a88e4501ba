// Part of the stand-in for the Unity engine (see README): it lets the game scripts run; it renders and simulates nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		readonly Dictionary<string, object> properties;
		public Shader shader;

		public Material(Shader shader)
		{
			this.shader = shader;
			properties = new Dictionary<string, object>();
		}

		public Material(Material source)
		{
			name = source.name;
			shader = source.shader;
			properties = new Dictionary<string, object>(source.properties);
		}

		public Color color
		{
			get { return Get("_Color", Color.white); }
			set { SetColor("_Color", value); }
		}

		T Get<T>(string name, T fallback)
		{
			object value;
			return properties.TryGetValue(name, out value) ? (T)value : fallback;
		}

		public float GetFloat(string name) { return Get(name, 0f); }
		public void SetFloat(string name, float value) { properties[name] = value; }
		public void SetInt(string name, int value) { properties[name] = (float)value; }
		public void SetColor(string name, Color value) { properties[name] = value; }
		public void SetTexture(string name, Texture value) { properties[name] = value; }
	}

	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
		static readonly Dictionary<string, object> globals = new Dictionary<string, object>();

		public static Shader Find(string name)
		{
			Shader shader;
			// An unknown name makes a new shader here; Unity's Find returns null for it.
			if (!shaders.TryGetValue(name, out shader))
				shaders[name] = shader = new Shader { name = name };
			return shader;
		}

		public static void SetGlobalFloat(string name, float value)
		{
			globals[name] = value;
		}

		public static void SetGlobalTexture(string name, Texture value)
		{
			globals[name] = value;
		}

		public static Texture GetGlobalTexture(string name)
		{
			object value;
			return globals.TryGetValue(name, out value) ? value as Texture : null;
		}
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor = new Color(0.5f, 0.5f, 0.5f, 1);
		public static FogMode fogMode = FogMode.ExponentialSquared;
		public static float fogDensity = 0.01f;
		public static float fogStartDistance;
		public static float fogEndDistance = 300;
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1);
	}

	public enum FogMode
	{
		Linear = 1,
		Exponential = 2,
		ExponentialSquared = 3
	}
}
