// Part of the stand-in for the Unity engine (see README): it lets the game scripts run; it renders and simulates nothing.
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;
		/// <summary>
		/// These are fixed values here; Unity reads them from the build settings and the device.
		/// </summary>
		public static string version { get { return "1.0.0"; } }
		public static string identifier { get { return "com.example.game"; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static int targetFrameRate { get; set; } = -1;
		public static string persistentDataPath { get; internal set; } = Path.Combine(Path.GetTempPath(), "unity-stand-in");

		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			if (logMessageReceived != null)
				logMessageReceived(condition, stackTrace ?? System.Environment.StackTrace, type);
		}

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
		}

		public static void CaptureScreenshot(string filename)
		{
		}
	}

	public enum SystemLanguage
	{
		Afrikaans,
		Arabic,
		Basque,
		Belarusian,
		Bulgarian,
		Catalan,
		Chinese,
		Czech,
		Danish,
		Dutch,
		English,
		Estonian,
		Faroese,
		Finnish,
		French,
		German,
		Greek,
		Hebrew,
		Hungarian = 18,
		Icelandic,
		Indonesian,
		Italian,
		Japanese,
		Korean,
		Latvian,
		Lithuanian,
		Norwegian,
		Polish,
		Portuguese,
		Romanian,
		Russian,
		SerboCroatian,
		Slovak,
		Slovenian,
		Spanish,
		Swedish,
		Thai,
		Turkish,
		Ukrainian,
		Vietnamese,
		/// <summary>
		/// Unity's ChineseSimplified and ChineseTraditional (40, 41) have no members here.
		/// </summary>
		Unknown = 42
	}
}
