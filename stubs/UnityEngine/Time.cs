// Stand-in for UnityEngine's Time, Application, Screen, Input, KeyCode, Touch and device classes (Unity 4): frame time from targetFrameRate, platform and data folder from the environment, input set by the Host.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		internal static double s_Time;
		static int s_FrameCount;

		/// <summary>
		/// deltaTime is a fixed 1/targetFrameRate here, or 1/30 when no rate is set, where Unity
		/// measures the real time since the last frame.
		/// </summary>
		public static float deltaTime { get { return 1f / Application.FrameRate; } }
		public static float time { get { return (float)s_Time; } }
		/// <summary>
		/// realtimeSinceStartup is the same simulated clock as time, where Unity reports wall-clock
		/// time.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)s_Time; } }
		public static int frameCount { get { return s_FrameCount; } }

		internal static void Advance() { s_Time += deltaTime; s_FrameCount++; }
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
		WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
	}

	public sealed class Application
	{
		public static int targetFrameRate { get; set; } = -1;
		internal static int FrameRate { get { return targetFrameRate > 0 ? targetFrameRate : 30; } }

		// UNITY_PLATFORM: a RuntimePlatform name; a desktop player by default.
		public static RuntimePlatform platform
		{
			get
			{
				RuntimePlatform p;
				string s = Environment.GetEnvironmentVariable("UNITY_PLATFORM");
				return !string.IsNullOrEmpty(s) && Enum.TryParse(s, true, out p) ? p : RuntimePlatform.LinuxPlayer;
			}
		}

		internal static bool IsMobile { get { RuntimePlatform p = platform; return p == RuntimePlatform.Android || p == RuntimePlatform.IPhonePlayer; } }

		// UNITY_PERSISTENT_DATA_PATH, or the folder "userdata" in the working folder; created if missing.
		public static string persistentDataPath
		{
			get
			{
				string s = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
				string path = Path.GetFullPath(string.IsNullOrEmpty(s) ? "userdata" : s);
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static string dataPath { get { return Path.Combine(Directory.GetCurrentDirectory(), "Data"); } }

		public static void Quit() { Host.s_QuitRequested = true; }
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
		public static void LoadLevel(string name) { Debug.Log("Application.LoadLevel: " + name + " (no scenes in the stand-in)"); }
		public static void CaptureScreenshot(string filename) { Debug.Log("Application.CaptureScreenshot: " + filename + " (not drawn)"); }
	}

	public sealed class Screen
	{
		/// <summary>
		/// The screen is fixed at 480 by 800, where Unity reports the device's real size.
		/// </summary>
		public static int width { get { return 480; } }
		public static int height { get { return 800; } }
		public static int sleepTimeout { get; set; }
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public sealed class SystemInfo
	{
		public static bool supportsVibration { get { return Application.IsMobile; } }
	}

	public sealed class Handheld
	{
		/// <summary>
		/// Vibrate does nothing here, where Unity vibrates the device.
		/// </summary>
		public static void Vibrate() { }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Menu = 319
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		internal TouchPhase m_Phase;
		internal Vector2 m_Position;
		public TouchPhase phase { get { return m_Phase; } }
		public Vector2 position { get { return m_Position; } }
	}

	public sealed class Input
	{
		static bool s_Mouse, s_PendingMouse, s_Touch, s_PendingTouch;
		static readonly HashSet<KeyCode> s_Keys = new HashSet<KeyCode>(), s_PendingKeys = new HashSet<KeyCode>();

		public static bool multiTouchEnabled { get; set; } = true;

		public static bool GetMouseButtonDown(int button) { return button == 0 && s_Mouse; }
		/// <summary>
		/// mousePosition is always the screen centre, where Unity follows the pointer.
		/// </summary>
		public static Vector3 mousePosition { get { return new Vector3(Screen.width / 2f, Screen.height / 2f, 0f); } }
		public static int touchCount { get { return s_Touch ? 1 : 0; } }

		public static Touch GetTouch(int index)
		{
			if (!s_Touch || index != 0) throw new ArgumentException("Index out of bounds.");
			return new Touch { m_Phase = TouchPhase.Began, m_Position = mousePosition };
		}

		public static bool GetKeyDown(KeyCode key) { return s_Keys.Contains(key); }

		internal static void Click() { if (Application.IsMobile) s_PendingTouch = true; else s_PendingMouse = true; }
		internal static void Key(KeyCode key) { s_PendingKeys.Add(key); }

		internal static void BeginFrame()
		{
			s_Mouse = s_PendingMouse;
			s_Touch = s_PendingTouch;
			s_PendingMouse = s_PendingTouch = false;
			s_Keys.Clear();
			s_Keys.UnionWith(s_PendingKeys);
			s_PendingKeys.Clear();
		}

		internal static void EndFrame() { s_Mouse = s_Touch = false; s_Keys.Clear(); }
	}
}
