// Stand-in for UnityEngine's MonoBehaviour, coroutines (Coroutine, YieldInstruction, WaitForSeconds) and the messages sent by name (Unity 4).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			// Unity refuses to start a coroutine on an inactive object and logs an error. Here the
			// routine still runs up to its first yield, and StepAll stops it at its first check
			// while the object stays inactive.
			if (routine == null) return null;
			var co = new Coroutine(this, routine);
			co.Advance();
			if (!co.m_Done) Coroutine.s_Running.Add(co);
			return co;
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal static readonly List<Coroutine> s_Running = new List<Coroutine>();

		readonly MonoBehaviour m_Owner;
		readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal bool m_Done;
		object m_Wait;
		double m_ResumeAt;
		int m_Frame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { m_Owner = owner; m_Stack.Push(routine); }

		// Runs the routine up to its next yield.
		internal void Advance()
		{
			m_Frame = Time.frameCount;
			while (m_Stack.Count > 0)
			{
				IEnumerator top = m_Stack.Peek();
				bool more;
				Component saved = Messages.s_Current;
				Messages.s_Current = m_Owner;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); m_Done = true; return; }
				finally { Messages.s_Current = saved; }
				if (!more) { m_Stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { m_Stack.Push(nested); continue; }
				m_Wait = y;
				if (y is WaitForSeconds w) m_ResumeAt = Time.s_Time + w.m_Seconds;
				return;
			}
			m_Done = true;
		}

		bool Ready()
		{
			if (Time.frameCount <= m_Frame) return false;
			if (m_Wait is WaitForSeconds) return Time.s_Time >= m_ResumeAt - 1e-6;
			// Unity resumes after a yielded WWW only once its download has finished, which can be
			// many frames later. Here WaitDone is called, and the routine goes on at the first
			// frame it is checked.
			if (m_Wait is WWW www) { www.WaitDone(); return true; }
			if (m_Wait is Coroutine c) return c.m_Done;
			return true;
		}

		bool Stopped()
		{
			if (m_Owner.m_Destroyed) return true;
			GameObject go = m_Owner.m_GameObject;
			return go != null && !go.ActiveInHierarchy;
		}

		internal static void StepAll()
		{
			foreach (Coroutine co in s_Running.ToArray())
			{
				if (co.m_Done) continue;
				if (co.Stopped()) { co.m_Done = true; continue; }
				if (co.Ready()) co.Advance();
			}
			s_Running.RemoveAll(c => c.m_Done);
		}
	}

	// Unity's messages: found by name on the class or a base, whatever the access modifier.
	internal static class Messages
	{
		static readonly Dictionary<(Type, string, int), MethodInfo> s_Cache = new Dictionary<(Type, string, int), MethodInfo>();

		internal static MethodInfo Find(Type type, string name, Type[] parameters)
		{
			var key = (type, name, parameters.Length);
			MethodInfo m;
			lock (s_Cache)
			{
				if (s_Cache.TryGetValue(key, out m)) return m;
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
					m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, parameters, null);
				s_Cache[key] = m;
			}
			return m;
		}

		// SendMessage: a method of that name taking no parameter or one that accepts the value.
		internal static MethodInfo FindByName(Type type, string name, object value)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name) continue;
					ParameterInfo[] p = m.GetParameters();
					if (p.Length == 0 || (p.Length == 1 && (value == null ? !p[0].ParameterType.IsValueType : p[0].ParameterType.IsInstanceOfType(value)))) return m;
				}
			return null;
		}

		internal static void Send(Component c, string name)
		{
			MethodInfo m = Find(c.GetType(), name, Type.EmptyTypes);
			if (m != null) Invoke(c, m, null);
		}

		// The script whose message or coroutine is running (GameObject.Find answers below its placeholder root).
		internal static Component s_Current;

		internal static void Invoke(object target, MethodInfo m, object[] args)
		{
			Component saved = s_Current;
			s_Current = target as Component;
			try { m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (Exception e) { Debug.LogException(e); }
			finally { s_Current = saved; }
		}
	}
}
