// Stand-in for UnityEngine.Debug (logs to stderr), StackTraceUtility and UnityException.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		/// <summary>
		/// Always false here, while in Unity it is true in the editor and in development builds.
		/// </summary>
		public static bool isDebugBuild { get { return false; } }
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		// Also kept in Engine.exceptions.
		public static void LogException(Exception exception)
		{
			Engine.record(exception);
			Console.Error.WriteLine(exception);
		}
		public static void Break() { }
	}

	public static class StackTraceUtility
	{
		public static string ExtractStackTrace() { return Environment.StackTrace; }
	}

	public class UnityException : Exception
	{
		public UnityException() { }
		public UnityException(string message) : base(message) { }
	}
}
