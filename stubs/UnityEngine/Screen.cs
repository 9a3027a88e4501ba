// Part of the stand-in for the Unity engine (see README): it lets the game scripts run; it renders and simulates nothing.
namespace UnityEngine
{
	public static class Screen
	{
		/// <summary>
		/// Fixed to one portrait phone size here; Unity reports the real screen or window size.
		/// </summary>
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
		public static float dpi { get { return 420; } }
	}

	public static class SystemInfo
	{
		public static string operatingSystem { get { return "Android OS 9 / API-28"; } }
		public static string deviceModel { get { return "Stand-in device"; } }
		public static string deviceName { get { return "stand-in"; } }
		public static string deviceUniqueIdentifier { get { return "0123456789abcdef"; } }
		public static int systemMemorySize { get { return 4096; } }
		public static int processorFrequency { get { return 2000; } }
		public static int processorCount { get { return 8; } }
		public static int graphicsShaderLevel { get { return 45; } }
		public static int graphicsMemorySize { get { return 1024; } }

		public static bool SupportsRenderTextureFormat(RenderTextureFormat format)
		{
			return true;
		}
	}

	public static class Handheld
	{
		public static void Vibrate()
		{
		}
	}
}
