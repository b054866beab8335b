// Stand-in for the Unity engine (UnityEngine): Debug, printing each message to standard output with its level.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static void Write(string level, object message) => Console.WriteLine("[" + level + "] " + (message == null ? "Null" : message.ToString()));

		public static void Log(object message) => Write("Log", message);
		public static void Log(object message, Object context) => Write("Log", message);
		public static void LogWarning(object message) => Write("Warning", message);
		public static void LogWarning(object message, Object context) => Write("Warning", message);
		public static void LogError(object message) => Write("Error", message);
		public static void LogError(object message, Object context) => Write("Error", message);
		public static void LogException(Exception exception) => Write("Exception", exception);
		public static void LogException(Exception exception, Object context) => Write("Exception", exception);

		/// <summary>
		/// These draw calls do nothing here, while Unity draws the lines in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
	}
}
