// Part of the stand-in for the Unity engine (see README): it lets the game scripts run; it renders and simulates nothing.
using System;

namespace UnityEngine
{
	// Writes the log to standard output.
	public static class Debug
	{
		public static bool isDebugBuild { get { return Engine.developmentBuild; } }

		static void Write(LogType type, object message, string stackTrace)
		{
			string text = message == null ? "Null" : message.ToString();
			Console.Out.WriteLine((type == LogType.Log ? "" : type + ": ") + text);
			Console.Out.Flush();
			Application.RaiseLog(text, stackTrace, type);
		}

		public static void Log(object message)
		{
			Write(LogType.Log, message, null);
		}

		public static void LogWarning(object message)
		{
			Write(LogType.Warning, message, null);
		}

		public static void LogError(object message)
		{
			Write(LogType.Error, message, null);
		}

		internal static void LogException(Exception exception)
		{
			Write(LogType.Exception, exception.ToString(), exception.StackTrace);
		}

		public static void Break()
		{
		}
	}

	public enum LogType
	{
		Error,
		Assert,
		Warning,
		Log,
		Exception
	}
}
