// Stand-in for UnityEngine's Debug (Unity 4): messages go to standard output.
using System;

namespace UnityEngine
{
	public sealed class Debug
	{
		public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
		/// <summary>
		/// Unity tells warnings and errors apart by log type in its console, not by a text prefix
		/// as here.
		/// </summary>
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + (message == null ? "Null" : message.ToString())); }
		public static void LogError(object message) { Console.WriteLine("Error: " + (message == null ? "Null" : message.ToString())); }
		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
	}
}
