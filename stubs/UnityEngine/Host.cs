// Stand-in for the Unity player's own part (not a Unity type): frames, input, contacts and pause/quit, as the player program and the tests drive them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public interface IHostTappable { bool HostTap(); }

	public interface IHostText { string HostText { get; } }

	public static class Host
	{
		internal static bool s_QuitRequested;

		// Set by Application.Quit().
		public static bool QuitRequested { get { return s_QuitRequested; } }

		// One frame: pending Start()s, Update, coroutines, LateUpdate, OnGUI, end-of-frame Destroy, input reset, then Time advances by 1/targetFrameRate.
		public static void Frame() { Scene.Frame(); }

		// Runs frames for that much game time (stops early on Application.Quit).
		public static void Wait(float seconds)
		{
			double end = Time.s_Time + seconds;
			while (Time.s_Time < end - 1e-6 && !s_QuitRequested) Frame();
		}

		// The EZ GUI control at the path gets a tap; false if not found or refused.
		public static bool Tap(string path)
		{
			GameObject go = Scene.Find(path, false);
			if (go == null) return false;
			foreach (Component c in go.m_Components.ToArray())
			{
				var t = c as IHostTappable;
				if (t == null || c.m_Destroyed) continue;
				try { return t.HostTap(); }
				catch (Exception e) { Debug.LogException(e); return true; }
			}
			return false;
		}

		// Mouse button 0 goes down in the next frame (a touch begins on Android/iPhone); rays from a camera under the same root hit the object.
		public static bool Click(string path)
		{
			GameObject go = Scene.Find(path, false);
			if (go == null) return false;
			Physics.s_ClickTarget = go;
			Input.Click();
			return true;
		}

		// Input.GetKeyDown(key) is true during the next frame.
		public static void Key(KeyCode key) { Input.Key(key); }

		// The path's scripts get OnTriggerEnter(other's collider) and OnCollisionEnter(a collision with other).
		public static bool Touch(string path, string other)
		{
			GameObject a = Scene.Find(path, false), b = Scene.Find(other, false);
			if (a == null || b == null) return false;
			Scene.Send(a, "OnTriggerEnter", new object[] { Physics.ColliderOf(b) }, new[] { typeof(Collider) });
			Scene.Send(a, "OnCollisionEnter", new object[] { new Collision(b) }, new[] { typeof(Collision) });
			return true;
		}

		public static void Pause(bool paused) { Scene.SendToAll("OnApplicationPause", new object[] { paused }, new[] { typeof(bool) }); }

		public static void Quit() { Scene.SendToAll("OnApplicationQuit", null, Type.EmptyTypes); }

		// "path: text" of every active object that has an IHostText component.
		public static List<string> Show()
		{
			var lines = new List<string>();
			foreach (GameObject go in Scene.Objects.ToArray())
				if (go.m_Transform.m_Parent == null) ShowTree(go, lines);
			return lines;
		}

		static void ShowTree(GameObject go, List<string> lines)
		{
			if (!go.m_ActiveSelf || go.m_Destroyed) return;
			foreach (Component c in go.m_Components)
			{
				var t = c as IHostText;
				if (t == null || c.m_Destroyed) continue;
				string text;
				try { text = t.HostText; }
				catch (Exception e) { text = "<" + e.GetType().Name + ">"; }
				lines.Add(Scene.PathOf(go) + ": " + (text ?? "").Replace("\n", "\\n"));
				break;
			}
			foreach (Transform ch in go.m_Transform.m_Children.ToArray()) ShowTree(ch.m_GameObject, lines);
		}
	}
}
