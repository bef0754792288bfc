// Stand-in for UnityEngine's Object, GameObject, Component, Behaviour and Transform (Unity 4): the object tree, active state, components, Destroy and Instantiate.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { componentMenu = menuName; }
		public string componentMenu { get; private set; }
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public class Object
	{
		private string m_Name = "";
		internal bool m_Destroyed;

		public virtual string name { get { return m_Name; } set { m_Name = value ?? ""; } }

		internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_Destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object other) { return other is Object o ? this == o : (other == null && IsNull(this)); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Scene.Destroy(obj); }

		public static Object Instantiate(Object original)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is GameObject go) return Scene.Clone(go);
			if (original is Component c)
			{
				if (c.gameObject == null) return (Object)Activator.CreateInstance(c.GetType(), true);
				GameObject copy = Scene.Clone(c.gameObject, c, out Component cc);
				return cc;
			}
			var o = (Object)original.MemberwiseClone();
			o.name = original.name + "(Clone)";
			return o;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal bool m_Placeholder;
		internal bool m_Limbo;

		public GameObject(string name) : this(name, false) { }
		internal GameObject(string name, bool limbo)
		{
			this.name = name;
			m_Limbo = limbo;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			if (!limbo) Scene.Objects.Add(this);
		}

		public Transform transform { get { return m_Transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public bool active
		{
			get { return m_ActiveSelf; }
			// Setting this to false sends no OnDisable to the object's scripts, unlike Unity.
			// Setting it to true gives Awake (only the first time) and then OnEnable to each
			// component whose object has just become active in the hierarchy.
			set { Scene.SetActive(this, value, false); }
		}

		public bool activeInHierarchy { get { return ActiveInHierarchy; } }

		public void SetActiveRecursively(bool state) { Scene.SetActive(this, state, true); }

		internal bool ActiveInHierarchy
		{
			get
			{
				for (GameObject g = this; g != null; g = g.m_Transform.m_Parent == null ? null : g.m_Transform.m_Parent.m_GameObject)
					if (!g.m_ActiveSelf || g.m_Limbo || g.m_Destroyed) return false;
				return true;
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) return m_Transform;
			var c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			if (ActiveInHierarchy) Scene.Wake(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
			if (m_Placeholder && !m_Destroyed && Scene.IsStandIn(type)) return AddComponent(type);
			return null;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in m_Components.ToArray())
			{
				if (!(c is MonoBehaviour) || c.m_Destroyed) continue;
				MethodInfo m = Messages.FindByName(c.GetType(), methodName, value);
				if (m == null) continue;
				received = true;
				Messages.Invoke(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name) { return Scene.Find(name); }
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;
		internal bool m_Awoken, m_Started;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject == null ? null : m_GameObject.m_Transform; } }
		public Renderer renderer { get { return m_GameObject == null ? null : m_GameObject.renderer; } }
		public Camera camera { get { return m_GameObject == null ? null : m_GameObject.camera; } }
		public Rigidbody rigidbody { get { return m_GameObject == null ? null : m_GameObject.rigidbody; } }

		public override string name
		{
			get { return m_GameObject == null ? base.name : m_GameObject.name; }
			set { if (m_GameObject == null) base.name = value; else m_GameObject.name = value; }
		}

		public T GetComponent<T>() { return m_GameObject == null ? default(T) : m_GameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return m_GameObject.m_Components.Where(c => !c.m_Destroyed && c is T).Cast<T>().ToArray(); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field here, so changing it sends no OnEnable or OnDisable, unlike
		/// Unity's enabled property. It takes effect only where it is read, such as the frame
		/// messages and the OnEnable sent on wake.
		/// </summary>
		public bool enabled = true;
	}

	public class Transform : Component
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal Transform() { }

		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				if (ReferenceEquals(value, m_Parent)) return;
				for (Transform t = value; t != null; t = t.m_Parent)
					if (ReferenceEquals(t, this)) { Debug.LogError("Cannot make a transform its own descendant"); return; }
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				var before = Scene.Snapshot(m_GameObject);
				SetParentRaw(value);
				position = pos;
				rotation = rot;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
				Scene.Notify(before);
			}
		}

		static float Div(float a, float b) { return b == 0f ? a : a / b; }

		internal void SetParentRaw(Transform p)
		{
			if (m_Parent != null) m_Parent.m_Children.Remove(this);
			m_Parent = p;
			if (p != null) p.m_Children.Add(this);
		}

		public Transform root { get { Transform t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
		public int childCount { get { return m_Children.Count; } }
		public Transform GetChild(int index) { return m_Children[index]; }

		public Vector3 lossyScale
		{
			get
			{
				Vector3 s = localScale;
				for (Transform t = m_Parent; t != null; t = t.m_Parent) s = Vector3.Scale(s, t.localScale);
				return s;
			}
		}

		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.rotation * Vector3.Scale(m_Parent.lossyScale, localPosition) + m_Parent.position; }
			set
			{
				if (m_Parent == null) { localPosition = value; return; }
				Vector3 v = Quaternion.Inverse(m_Parent.rotation) * (value - m_Parent.position);
				Vector3 ps = m_Parent.lossyScale;
				localPosition = new Vector3(Div(v.x, ps.x), Div(v.y, ps.y), Div(v.z, ps.z));
			}
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
			set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void Rotate(Vector3 axis, float angle) { localRotation = localRotation * Quaternion.AngleAxis(angle, axis); }

		// Unity 4's obsolete RotateAround(axis, angle): a world-space rotation by an angle in radians.
		public void RotateAround(Vector3 axis, float angle) { rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis) * rotation; }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(dir, Vector3.up);
		}

		public Transform Find(string name) { return Scene.FindPath(this, name, false); }
		public Transform FindChild(string name) { return Find(name); }
	}
}
