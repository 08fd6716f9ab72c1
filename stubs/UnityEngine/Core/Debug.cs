// Stand-in for Unity's UnityEngine.Debug (and the LogType enum): every log message is raised on
// Application.logMessageReceived and, when UnityPlayerLoop.logToConsole, printed to the console.
using System;

namespace UnityEngine
{
	public enum LogType
	{
		Error = 0,
		Assert = 1,
		Warning = 2,
		Log = 3,
		Exception = 4
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Write(LogType.Log, message);
		}

		/// <summary>
		/// The context argument is ignored here; Unity attaches it to the log entry so the editor
		/// can select that object.
		/// </summary>
		public static void Log(object message, Object context)
		{
			Write(LogType.Log, message);
		}

		public static void LogWarning(object message)
		{
			Write(LogType.Warning, message);
		}

		public static void LogWarning(object message, Object context)
		{
			Write(LogType.Warning, message);
		}

		public static void LogError(object message)
		{
			Write(LogType.Error, message);
		}

		public static void LogError(object message, Object context)
		{
			Write(LogType.Error, message);
		}

		public static void LogException(Exception exception)
		{
			LogException(exception, null);
		}

		public static void LogException(Exception exception, Object context)
		{
			Emit(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? string.Empty);
		}

		public static void Assert(bool condition)
		{
			if (!condition)
				Write(LogType.Assert, "Assertion failed");
		}

		public static void Assert(bool condition, string message)
		{
			if (!condition)
				Write(LogType.Assert, message);
		}

		/// <summary>
		/// Does nothing here; Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color)
		{
		}

		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
		{
		}

		static void Write(LogType type, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			Emit(type, text, new System.Diagnostics.StackTrace(2, false).ToString());
		}

		static void Emit(LogType type, string condition, string stackTrace)
		{
			if (UnityPlayerLoop.logToConsole)
			{
				string line = type == LogType.Log ? condition : "[" + type + "] " + condition;
				if (type == LogType.Exception)
					line += Environment.NewLine + stackTrace;
				Console.WriteLine(line);
			}
			Application.RaiseLog(condition, stackTrace, type);
		}
	}
}
