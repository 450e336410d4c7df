// Stand-in for the Unity engine's physics (UnityEngine), plain: bodies move by their velocity, colliders are boxes,
// overlapping pairs send the trigger and collision messages, wheels find the ground under them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, inertiaTensor = Vector3.one;
		public bool isKinematic;
		public RigidbodyConstraints constraints;
	}

	public struct Bounds
	{
		public Vector3 min, max;
		public bool Intersects(Bounds o) => min.x < o.max.x && max.x > o.min.x && min.y < o.max.y && max.y > o.min.y && min.z < o.max.z && max.z > o.min.z;
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		/// Every collider is a box of this size (times the scale, turned with the transform) about its transform.
		public Vector3 size = Vector3.one;
		public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

		public Bounds bounds
		{
			get
			{
				Vector3 h = Vector3.Scale(size, transform.lossyScale) / 2, c = transform.position;
				var b = new Bounds { min = c, max = c };
				for (int i = 0; i < 8; i++)
				{
					Vector3 p = c + transform.rotation * new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z);
					b.min = new Vector3(Math.Min(b.min.x, p.x), Math.Min(b.min.y, p.y), Math.Min(b.min.z, p.z));
					b.max = new Vector3(Math.Max(b.max.x, p.x), Math.Max(b.max.y, p.y), Math.Max(b.max.z, p.z));
				}
				return b;
			}
		}
	}

	public class BoxCollider : Collider { }
	public class CapsuleCollider : Collider { }

	public struct WheelHit { public Collider collider; public Vector3 point; }
	public struct RaycastHit { public Collider collider; public Vector3 point; }

	public class WheelCollider : Collider
	{
		public float radius = 0.5f, steerAngle;

		/// Turns a minute, from the speed of the body along the wheel.
		public float rpm => attachedRigidbody ? Vector3.Dot(attachedRigidbody.velocity, transform.forward) / (2 * (float)Math.PI * radius) * 60 : 0;

		public bool GetGroundHit(out WheelHit hit)
		{
			hit = default;
			Vector3 w = transform.position;
			float best = float.MinValue;
			foreach (var c in Physics.Colliders().Where(c => !c.isTrigger && c.attachedRigidbody != attachedRigidbody))
			{
				Bounds b = c.bounds;
				if (w.x < b.min.x || w.x > b.max.x || w.z < b.min.z || w.z > b.max.z || b.max.y > w.y || b.max.y < w.y - radius - 0.3f || b.max.y <= best) continue;
				best = b.max.y;
				hit = new WheelHit { collider = c, point = new Vector3(w.x, b.max.y, w.z) };
			}
			return hit.collider != null;
		}
	}

	public class Collision
	{
		public Collider collider;
		public Vector3 relativeVelocity;
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}

	static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Clear() => touching.Clear();

		internal static IEnumerable<Collider> Colliders() => Engine.Active().SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled && !(c is WheelCollider));

		internal static void Step()
		{
			// Bodies move only by their velocity. Unlike Unity, there is no gravity, constraints
			// are ignored, and a collision neither stops nor pushes them.
			foreach (var body in Engine.Active().SelectMany(o => o.components.OfType<Rigidbody>()).Where(b => !b.isKinematic))
				body.transform.position += body.velocity * Time.deltaTime;
			var all = Colliders().Select(c => (c, body: c.attachedRigidbody, bounds: c.bounds)).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					var (a, ab, abox) = all[i];
					var (b, bb, bbox) = all[j];
					if ((!ab && !bb) || ab == bb || !abox.Intersects(bbox)) continue;
					now.Add((a, b));
					bool before = touching.Contains((a, b));
					// Only OnCollisionEnter is sent for solid pairs; Unity also sends
					// OnCollisionStay and OnCollisionExit.
					if (a.isTrigger || b.isTrigger)
					{
						Send(a, b, before ? "OnTriggerStay" : "OnTriggerEnter", b, a);
					}
					else if (!before)
					{
						Vector3 va = ab ? ab.velocity : Vector3.zero, vb = bb ? bb.velocity : Vector3.zero;
						Send(a, b, "OnCollisionEnter", new Collision { collider = b, relativeVelocity = va - vb }, new Collision { collider = a, relativeVelocity = vb - va });
					}
				}
			foreach (var (a, b) in touching.Where(p => !now.Contains(p) && p.Item1 && p.Item2 && (p.Item1.isTrigger || p.Item2.isTrigger)).ToList())
				if (all.Any(x => x.c == a) && all.Any(x => x.c == b)) Send(a, b, "OnTriggerExit", b, a);
			touching = now;
		}

		/// The message goes to the scripts on each collider's object and on its body's object.
		static void Send(Collider a, Collider b, string message, object toA, object toB)
		{
			Deliver(a, message, toA);
			Deliver(b, message, toB);
		}

		static void Deliver(Collider c, string message, object arg)
		{
			var targets = new List<GameObject> { c.gameObject };
			var body = c.attachedRigidbody;
			if (body && body.gameObject != c.gameObject) targets.Add(body.gameObject);
			foreach (var b in targets.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
				if (b.awoken && b.gameObject) b.Send(message, arg);
		}
	}
}
