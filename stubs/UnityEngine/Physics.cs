// Stand-in for the Unity engine (UnityEngine): box colliders, ray casts and the trigger and
// collision events of overlapping colliders.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
	}

	/// <summary>An axis-aligned box from the object's position and scale.</summary>
	public class BoxCollider : Collider
	{
		/// <summary>
		/// Rotation is ignored here, and the box has no center or size of its own. A Unity box
		/// collider has both and turns with its object.
		/// </summary>
		internal Vector3 min { get { return transform.position - Abs(transform.localScale) / 2f; } }
		internal Vector3 max { get { return transform.position + Abs(transform.localScale) / 2f; } }
		static Vector3 Abs(Vector3 v) { return new Vector3(System.Math.Abs(v.x), System.Math.Abs(v.y), System.Math.Abs(v.z)); }
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics
	{
		internal static readonly HashSet<(BoxCollider, BoxCollider)> overlaps = new HashSet<(BoxCollider, BoxCollider)>();

		static List<BoxCollider> Colliders() { return Engine.Live().SelectMany(o => o.components.OfType<BoxCollider>()).ToList(); }

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity); }

		/// <summary>The nearest collider along the ray; one that the ray starts inside is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			float[] o = { origin.x, origin.y, origin.z };
			float length = direction.magnitude;
			float[] d = { direction.x / length, direction.y / length, direction.z / length };
			foreach (BoxCollider box in Colliders())
			{
				Vector3 boxMin = box.min, boxMax = box.max;
				float[] lo = { boxMin.x, boxMin.y, boxMin.z }, hi = { boxMax.x, boxMax.y, boxMax.z };
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				for (int i = 0; i < 3; i++)
				{
					if (d[i] == 0f)
					{
						if (o[i] < lo[i] || o[i] > hi[i]) far = float.NegativeInfinity;
						continue;
					}
					float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
					near = System.Math.Max(near, System.Math.Min(t1, t2));
					far = System.Math.Min(far, System.Math.Max(t1, t2));
				}
				if (near > far || near < 0f || near > maxDistance || near >= hitInfo.distance) continue;
				hitInfo = new RaycastHit { collider = box, distance = near, point = origin + new Vector3(d[0], d[1], d[2]) * near };
			}
			return hitInfo.collider != null;
		}

		static bool Overlap(BoxCollider a, BoxCollider b)
		{
			Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
			return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
		}

		/// <summary>
		/// Sends OnTriggerEnter (or OnCollisionEnter when neither is a trigger) to both objects of
		/// each pair that begins to overlap, and OnTriggerExit when a trigger overlap ends.
		/// </summary>
		internal static void Step()
		{
			List<BoxCollider> colliders = Colliders();
			HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
					if (colliders[i].gameObject != colliders[j].gameObject && Overlap(colliders[i], colliders[j])) now.Add((colliders[i], colliders[j]));
			// Unlike Unity, these events need no Rigidbody, and OnTriggerStay, OnCollisionStay and
			// OnCollisionExit are never sent.
			foreach ((BoxCollider a, BoxCollider b) in now.Where(p => !overlaps.Contains(p)))
			{
				bool trigger = a.isTrigger || b.isTrigger;
				Notify(a, b, trigger ? "OnTriggerEnter" : "OnCollisionEnter");
			}
			foreach ((BoxCollider a, BoxCollider b) in overlaps.Where(p => !now.Contains(p) && (p.Item1.isTrigger || p.Item2.isTrigger)))
				if (colliders.Contains(a) && colliders.Contains(b)) Notify(a, b, "OnTriggerExit");
			overlaps.Clear();
			overlaps.UnionWith(now);
		}

		static void Notify(BoxCollider a, BoxCollider b, string message)
		{
			bool collision = message == "OnCollisionEnter";
			foreach (Component c in a.gameObject.components.ToList()) Engine.Call(c, message, collision ? new Collision { collider = b } : (object)b);
			foreach (Component c in b.gameObject.components.ToList()) Engine.Call(c, message, collision ? new Collision { collider = a } : (object)a);
		}
	}
}
