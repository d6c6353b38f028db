// Stand-in for UnityEngine.Debug: writes log messages to standard error with their kind as a prefix
// and raises Application.logMessageReceived.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Logging.
	/// </summary>
	public static class Debug
	{
		public static void Log(object message)
		{
			Write(message, LogType.Log, "");
		}

		public static void LogFormat(string format, params object[] args)
		{
			Write(string.Format(format, args), LogType.Log, "");
		}

		public static void LogWarning(object message)
		{
			Write(message, LogType.Warning, "");
		}

		public static void LogError(object message)
		{
			Write(message, LogType.Error, "");
		}

		/// <summary>
		/// Logs an error naming the object it concerns.
		/// </summary>
		public static void LogError(object message, Object context)
		{
			Write(ReferenceEquals(context, null) ? message : message + " [" + context + "]", LogType.Error, "");
		}

		public static void LogException(Exception exception)
		{
			Write(exception.GetType().Name + ": " + exception.Message, LogType.Exception, exception.StackTrace ?? "");
		}

		static void Write(object message, LogType type, string stackTrace)
		{
			string text = message == null ? "Null" : message.ToString();
			Console.Error.WriteLine("[" + type + "] " + text + (stackTrace.Length > 0 ? Environment.NewLine + stackTrace : ""));
			Application.RaiseLog(text, stackTrace, type);
		}
	}
}
