// Stand-in for UnityEngine's Physics, Collider, Collision, Rigidbody and RaycastHit (Unity 4): no simulation; pointer hits and contacts come from the Host.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Physics
	{
		internal static GameObject s_ClickTarget;

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity); }

		// Hits the object of the Host's last click when the ray comes from a camera under the same root object and the object lies ahead.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			GameObject target = s_ClickTarget;
			Camera cam = ray.m_Camera;
			if (Object.IsNull(target) || !target.ActiveInHierarchy || Object.IsNull(cam) || cam.gameObject == null) return false;
			if (!ReferenceEquals(cam.transform.root, target.transform.root)) return false;
			Vector3 point = target.transform.position;
			float along = Vector3.Dot(ray.direction, point - ray.origin);
			if (along < 0f || along > distance) return false;
			hitInfo.m_Collider = ColliderOf(target);
			hitInfo.m_Point = point;
			return true;
		}

		// The object's collider, added if it has none.
		internal static Collider ColliderOf(GameObject go)
		{
			Collider col = go.GetComponent<Collider>();
			return Object.IsNull(col) ? go.AddComponent<Collider>() : col;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			var list = new List<Collider>();
			foreach (GameObject go in Scene.Objects.ToArray())
			{
				if (!go.ActiveInHierarchy || (go.transform.position - position).magnitude > radius) continue;
				foreach (Component c in go.m_Components)
					if (c is Collider col && !col.m_Destroyed && col.enabled) list.Add(col);
			}
			return list.ToArray();
		}
	}

	public struct RaycastHit
	{
		internal Collider m_Collider;
		internal Vector3 m_Point;

		public Collider collider { get { return m_Collider; } }
		public Vector3 point { get { return m_Point; } }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider { }

	public class Collision
	{
		readonly GameObject m_Other;
		internal Collision(GameObject other) { m_Other = other; }
		public GameObject gameObject { get { return m_Other; } }
	}

	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	// Keeps velocity and the forces added; nothing moves.
	public sealed class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1f;
		public bool isKinematic;
		public bool useGravity = true;
		internal Vector3 m_Force;

		public void AddForce(Vector3 force, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.VelocityChange: velocity += force; break;
				case ForceMode.Impulse: velocity += force / (mass == 0f ? 1f : mass); break;
				default: m_Force += force; break;
			}
		}

		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
		{
			Vector3 dir = transform == null ? Vector3.up : (transform.position - explosionPosition).normalized;
			m_Force += dir * explosionForce;
		}
	}
}
