// Part of the stand-in for the Unity engine (see README): it lets the game scripts run; it renders and simulates nothing.
namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
		public FilterMode filterMode = FilterMode.Bilinear;
	}

	public sealed class Texture2D : Texture
	{
		internal static Texture2D whiteTexture { get; } = new Texture2D { name = "UnityWhite", width = 4, height = 4 };
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			this.width = width;
			this.height = height;
		}
	}

	public enum RenderTextureFormat
	{
		ARGB32 = 0,
		Default = 7
	}

	public enum FilterMode
	{
		Point,
		Bilinear,
		Trilinear
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }

		/// <summary>
		/// The pivot argument is dropped, so the sprite keeps no pivot, unlike Unity's
		/// Sprite.Create, which stores it.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect };
		}
	}
}

namespace UnityEngine.Sprites
{
	public static class DataUtility
	{
		public static Vector4 GetOuterUV(Sprite sprite)
		{
			Texture2D t = sprite.texture;
			if (t == null || t.width == 0 || t.height == 0)
				return new Vector4(0, 0, 1, 1);
			Rect r = sprite.rect;
			return new Vector4(r.xMin / t.width, r.yMin / t.height, r.xMax / t.width, r.yMax / t.height);
		}
	}
}
