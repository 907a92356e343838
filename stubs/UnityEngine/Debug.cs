// Stand-in for the Unity engine's Debug (not the real engine): messages go to Application.logMessageReceived.
using System;

namespace UnityEngine
{
	public enum LogType
	{
		Error = 0,
		Warning = 2,
		Log = 3,
		Exception = 4
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Report(message, "", LogType.Log);
		}

		public static void LogWarning(object message)
		{
			Report(message, "", LogType.Warning);
		}

		public static void LogError(object message)
		{
			Report(message, "", LogType.Error);
		}

		public static void LogException(Exception exception)
		{
			Report(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception);
		}

		/// <summary>
		/// Log, warning and error calls pass an empty stack trace, where Unity passes the caller's.
		/// </summary>
		static void Report(object message, string stackTrace, LogType type)
		{
			string condition = message == null ? "Null" : message.ToString();
			if (Application.logHandlers != null)
			{
				Application.logHandlers(condition, stackTrace, type);
			}
		}
	}
}
