// Stand-in for Unity's scene and player loop (Unity 4): the live objects, Find by path, activation, end-of-frame Destroy, Instantiate's copy and one frame of messages.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Scene
	{
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		static readonly List<Object> s_Pending = new List<Object>();

		// Engine and EZ GUI types (this assembly) that a placeholder adds when asked for.
		internal static bool IsStandIn(Type t)
		{
			return t.Assembly == typeof(Scene).Assembly && !t.IsAbstract && typeof(Component).IsAssignableFrom(t)
				&& t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform);
		}

		static void Subtree(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform t in go.m_Transform.m_Children.ToArray()) Subtree(t.m_GameObject, list);
		}

		internal static string PathOf(GameObject go)
		{
			string path = go.name;
			for (Transform t = go.m_Transform.m_Parent; t != null; t = t.m_Parent) path = t.name + "/" + path;
			return path;
		}

		// ---- lookup by path (placeholders answer the code's lookups; the host's create nothing) ----
		internal static GameObject Find(string path, bool create = true)
		{
			if (string.IsNullOrEmpty(path)) return null;
			bool rootOnly = path[0] == '/';
			string[] parts = path.TrimStart('/').Split(new[] { '/' }, 2);
			int count = Objects.Count;
			for (int i = 0; i < count && i < Objects.Count; i++)
			{
				GameObject go = Objects[i];
				if (go.name != parts[0] || !go.ActiveInHierarchy) continue;
				if (rootOnly && go.m_Transform.m_Parent != null) continue;
				if (parts.Length == 1) return go;
				Transform t = FindPath(go.m_Transform, parts[1], true, create);
				if (t != null) return t.m_GameObject;
			}
			// Not in the scene: a script inside a placeholder tree finds the path below that tree's root.
			Component cur = Messages.s_Current;
			// Unlike Unity's GameObject.Find, which gives null for a path it cannot find, a path
			// below a placeholder root is completed with new placeholder objects. The result is
			// null only when an inactive object of the same name blocks the way or the root is
			// inactive.
			if (!create || rootOnly || cur == null || cur.m_Destroyed || cur.m_GameObject == null) return null;
			GameObject root = cur.m_GameObject.m_Transform.root.m_GameObject;
			if (!root.m_Placeholder || !root.ActiveInHierarchy) return null;
			Transform found = FindPath(root.m_Transform, path.TrimStart('/'), true, true);
			return found == null ? null : found.m_GameObject;
		}

		internal static Transform FindPath(Transform from, string path, bool activeOnly, bool create = true)
		{
			if (path == null) return null;
			if (!create) return FindAny(from, path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries), 0, activeOnly);
			Transform cur = from;
			foreach (string part in path.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform next = null;
				bool hidden = false;
				foreach (Transform ch in cur.m_Children)
				{
					if (ch.m_GameObject.m_Destroyed || ch.m_GameObject.name != part) continue;
					if (activeOnly && !ch.m_GameObject.m_ActiveSelf) { hidden = true; continue; }
					next = ch;
					break;
				}
				if (next == null)
				{
					if (!create || !cur.m_GameObject.m_Placeholder || hidden) return null;
					var g = new GameObject(part, cur.m_GameObject.m_Limbo) { m_Placeholder = true };
					g.m_Transform.SetParentRaw(cur);
					next = g.m_Transform;
				}
				cur = next;
			}
			return cur;
		}

		// The host's lookups: every child of a name is tried, so a path reaches its object among same-named siblings.
		static Transform FindAny(Transform cur, string[] parts, int i, bool activeOnly)
		{
			if (i == parts.Length) return cur;
			foreach (Transform ch in cur.m_Children.ToArray())
			{
				if (ch.m_GameObject.m_Destroyed || ch.m_GameObject.name != parts[i] || (activeOnly && !ch.m_GameObject.m_ActiveSelf)) continue;
				Transform found = FindAny(ch, parts, i + 1, activeOnly);
				if (found != null) return found;
			}
			return null;
		}

		// ---- activation ----
		internal static List<KeyValuePair<GameObject, bool>> Snapshot(GameObject go)
		{
			var list = new List<GameObject>();
			Subtree(go, list);
			var snap = new List<KeyValuePair<GameObject, bool>>();
			foreach (GameObject g in list) snap.Add(new KeyValuePair<GameObject, bool>(g, g.ActiveInHierarchy));
			return snap;
		}

		internal static void Notify(List<KeyValuePair<GameObject, bool>> before)
		{
			foreach (var kv in before)
			{
				if (kv.Value || !kv.Key.ActiveInHierarchy) continue;
				foreach (Component c in kv.Key.m_Components.ToArray())
					if (!c.m_Destroyed && kv.Key.ActiveInHierarchy) Wake(c);
			}
		}

		internal static void SetActive(GameObject go, bool value, bool recursive)
		{
			var before = Snapshot(go);
			if (recursive) foreach (var kv in before) kv.Key.m_ActiveSelf = value;
			else go.m_ActiveSelf = value;
			Notify(before);
		}

		// Awake once, then OnEnable, when the component's object is active.
		internal static void Wake(Component c)
		{
			var mb = c as MonoBehaviour;
			if (!c.m_Awoken)
			{
				c.m_Awoken = true;
				if (mb != null) Messages.Send(mb, "Awake");
			}
			if (mb != null && mb.enabled && !mb.m_Destroyed) Messages.Send(mb, "OnEnable");
		}

		// ---- Destroy (at the end of the frame) ----
		internal static void Destroy(Object obj)
		{
			if (!Object.IsNull(obj) && !s_Pending.Contains(obj)) s_Pending.Add(obj);
		}

		internal static void EndOfFrame()
		{
			for (int guard = 0; s_Pending.Count > 0 && guard < 100; guard++)
			{
				Object[] batch = s_Pending.ToArray();
				s_Pending.Clear();
				foreach (Object o in batch) DestroyNow(o);
			}
		}

		static void DestroyNow(Object o)
		{
			if (o.m_Destroyed) return;
			if (o is GameObject go)
			{
				var list = new List<GameObject>();
				Subtree(go, list);
				foreach (GameObject g in list)
					foreach (Component c in g.m_Components.ToArray()) DestroyComponent(c);
				foreach (GameObject g in list) { g.m_Destroyed = true; Objects.Remove(g); }
				go.m_Transform.SetParentRaw(null);
			}
			else if (o is Transform) Debug.LogError("Destroying the transform component is not allowed.");
			else if (o is Component c)
			{
				DestroyComponent(c);
				if (c.m_GameObject != null) c.m_GameObject.m_Components.Remove(c);
			}
			else o.m_Destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c.m_Destroyed) return;
			// Destroying sends only OnDestroy, and only to scripts that were awoken. Unity first
			// sends OnDisable to an enabled script on an active object, which never happens here.
			if (c is MonoBehaviour mb && c.m_Awoken) Messages.Send(mb, "OnDestroy");
			c.m_Destroyed = true;
		}

		// ---- Instantiate ----
		internal static GameObject Clone(GameObject src) { Component unused; return Clone(src, null, out unused); }

		internal static GameObject Clone(GameObject src, Component want, out Component result)
		{
			var map = new Dictionary<Object, Object>();
			var pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CopyTree(src, null, map, pairs);
			root.name = src.name + "(Clone)";
			root.m_Transform.localPosition = src.m_Transform.position;
			root.m_Transform.localRotation = src.m_Transform.rotation;
			foreach (var kv in pairs) CopyFields(kv.Key, kv.Value, map);
			foreach (var kv in pairs)
				if (!kv.Value.m_Destroyed && kv.Value.m_GameObject.ActiveInHierarchy) Wake(kv.Value);
			Object r;
			result = want != null && map.TryGetValue(want, out r) ? (Component)r : null;
			return root;
		}

		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			var g = new GameObject(src.name, false) { m_ActiveSelf = src.m_ActiveSelf, m_Placeholder = src.m_Placeholder };
			Transform t = g.m_Transform, st = src.m_Transform;
			map[src] = g;
			map[st] = t;
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			if (parent != null) t.SetParentRaw(parent);
			foreach (Component c in src.m_Components.ToArray())
			{
				if (c is Transform || c.m_Destroyed) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.m_GameObject = g;
				g.m_Components.Add(n);
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			foreach (Transform ch in st.m_Children.ToArray())
				if (!ch.m_GameObject.m_Destroyed) CopyTree(ch.m_GameObject, t, map, pairs);
			return g;
		}

		// Shallow copy of the component's own fields; references into the copied tree point at the copies.
		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			// Every instance field is copied, private and unserialized ones included. Unity's
			// Instantiate copies only serialized fields and leaves the others as the new
			// instance's initializers set them.
			for (Type t = src.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(src);
					Object o = v as Object, r;
					if (o != null && map.TryGetValue(o, out r)) v = r;
					f.SetValue(dst, v);
				}
			var rend = dst as Renderer;
			if (rend != null && rend.m_Material != null) rend.m_Material = new Material(rend.m_Material);
		}

		// ---- one frame ----
		static List<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in Objects.ToArray())
			{
				if (!go.ActiveInHierarchy) continue;
				foreach (Component c in go.m_Components.ToArray())
					if (c is MonoBehaviour mb && !mb.m_Destroyed) list.Add(mb);
			}
			return list;
		}

		static bool Live(MonoBehaviour mb) { return !mb.m_Destroyed && mb.enabled && mb.m_GameObject.ActiveInHierarchy; }

		static void Broadcast(List<MonoBehaviour> list, string message)
		{
			foreach (MonoBehaviour mb in list)
				if (mb.m_Started && Live(mb)) Messages.Send(mb, message);
		}

		internal static void Frame()
		{
			Input.BeginFrame();
			List<MonoBehaviour> list = Behaviours();
			for (int pass = 0; pass < 10; pass++)
			{
				bool any = false;
				foreach (MonoBehaviour mb in list)
				{
					if (mb.m_Started || !Live(mb)) continue;
					mb.m_Started = true;
					any = true;
					Messages.Send(mb, "Start");
				}
				if (!any) break;
				list = Behaviours();
			}
			// A frame here has no FixedUpdate and no physics step, unlike Unity's player loop.
			// Update goes only to scripts that have started, after the Start passes above.
			Broadcast(list, "Update");
			Coroutine.StepAll();
			Broadcast(Behaviours(), "LateUpdate");
			// Each live, started script gets OnGUI once per frame. Unity calls OnGUI at least
			// twice, for layout and for repaint, and once more for each input event.
			Broadcast(Behaviours(), "OnGUI");
			EndOfFrame();
			Input.EndFrame();
			Time.Advance();
		}

		// Every live component in the scene that declares the message (active or not).
		internal static void SendToAll(string message, object[] args, Type[] types)
		{
			foreach (GameObject go in Objects.ToArray()) Send(go, message, args, types);
		}

		// Every live component of the object that declares the message.
		internal static void Send(GameObject go, string message, object[] args, Type[] types)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.m_Destroyed) continue;
				MethodInfo m = Messages.Find(c.GetType(), message, types);
				if (m != null) Messages.Invoke(c, m, args);
			}
		}
	}
}
