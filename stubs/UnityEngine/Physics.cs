// Stand-in for the Unity 4 engine (UnityEngine): colliders, CharacterController, Rigidbody, Physics raycasts
// against box, sphere and controller shapes, and Camera (a perspective camera from its transform).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Ray
	{
		internal Vector3 origin, direction;
		internal Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public override string ToString() { return "Origin: " + origin + ", Dir: " + direction; }
	}

	public struct RaycastHit
	{
		Collider hitCollider;
		internal float distance;
		internal RaycastHit(Collider c, Vector3 point, float distance) { hitCollider = c; this.point = point; this.distance = distance; }
		public Collider collider { get { return hitCollider; } }
		public Vector3 point { get; set; }
	}

	public struct Bounds
	{
		internal Vector3 extents;
		internal Bounds(Vector3 center, Vector3 size) { this.center = center; extents = size * 0.5f; }
		public Vector3 center { get; set; }
		internal Vector3 min { get { return center - extents; } }
		internal Vector3 max { get { return center + extents; } }
	}

	public struct LayerMask
	{
		public int value { get; set; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		internal bool isTrigger;
		internal Vector3 localCenter = new Vector3(0, 0, 0);
		public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
		/// <summary>The shape's local box (centre, size) before the transform.</summary>
		internal virtual Bounds LocalBox { get { return new Bounds(localCenter, new Vector3(1, 1, 1)); } }
		public Bounds bounds
		{
			get
			{
				Bounds l = LocalBox;
				Vector3 lo = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), hi = -lo;
				for (int i = 0; i < 8; i++)
				{
					Vector3 c = l.center + new Vector3((i & 1) == 0 ? -l.extents.x : l.extents.x, (i & 2) == 0 ? -l.extents.y : l.extents.y, (i & 4) == 0 ? -l.extents.z : l.extents.z);
					Vector3 w = transform.TransformPoint(c);
					lo = new Vector3(Math.Min(lo.x, w.x), Math.Min(lo.y, w.y), Math.Min(lo.z, w.z));
					hi = new Vector3(Math.Max(hi.x, w.x), Math.Max(hi.y, w.y), Math.Max(hi.z, w.z));
				}
				return new Bounds((lo + hi) * 0.5f, hi - lo);
			}
		}
		/// <summary>Distance along the ray to the shape, or -1: the ray is taken into the shape's local space.</summary>
		internal virtual float Intersect(Ray ray)
		{
			Vector3 o = transform.InverseTransformPoint(ray.origin), p = transform.InverseTransformPoint(ray.origin + ray.direction);
			Vector3 d = p - o;
			Bounds b = LocalBox;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			for (int a = 0; a < 3; a++)
			{
				float oa = a == 0 ? o.x : a == 1 ? o.y : o.z, da = a == 0 ? d.x : a == 1 ? d.y : d.z;
				float lo = a == 0 ? b.min.x : a == 1 ? b.min.y : b.min.z, hi = a == 0 ? b.max.x : a == 1 ? b.max.y : b.max.z;
				if (Math.Abs(da) < 1e-9f) { if (oa < lo || oa > hi) return -1; continue; }
				float t1 = (lo - oa) / da, t2 = (hi - oa) / da;
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
			}
			// A ray that starts inside the box hits it at distance 0 in this stub, whereas Unity's
			// raycasts do not detect a collider that contains the ray's origin.
			if (tmax < Math.Max(tmin, 0)) return -1;
			Vector3 hit = transform.TransformPoint(o + d * Math.Max(tmin, 0));
			return (hit - ray.origin).magnitude;
		}
	}

	public sealed class BoxCollider : Collider
	{
		public Vector3 center { get { return localCenter; } set { localCenter = value; } }
		public Vector3 size = new Vector3(1, 1, 1);
		internal override Bounds LocalBox { get { return new Bounds(localCenter, size); } }
	}

	public sealed class SphereCollider : Collider
	{
		public float radius = 0.5f;
		internal override Bounds LocalBox { get { return new Bounds(localCenter, new Vector3(2, 2, 2) * radius); } }
		internal override float Intersect(Ray ray)
		{
			Vector3 s = transform.lossyScale;
			float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			Vector3 c = transform.TransformPoint(localCenter), oc = ray.origin - c;
			float b = Vector3.Dot(oc, ray.direction), q = Vector3.Dot(oc, oc) - r * r, disc = b * b - q;
			if (disc < 0) return -1;
			float t = -b - (float)Math.Sqrt(disc);
			// From inside the sphere this stub returns the exit point, whereas Unity does not
			// report a collider the ray starts in.
			if (t < 0) t = -b + (float)Math.Sqrt(disc);
			return t < 0 ? -1 : t;
		}
	}

	public sealed class CharacterController : Collider
	{
		internal const CollisionFlags Sides = (CollisionFlags)1;
		internal float height = 2f, radius = 0.5f, stepOffset = 0.3f;
		Vector3 vel;
		readonly List<Collider> inside = new List<Collider>();
		internal override Bounds LocalBox { get { return new Bounds(localCenter, new Vector3(radius * 2, height, radius * 2)); } }
		public Vector3 velocity { get { return vel; } }
		static bool Overlap(Bounds a, Bounds b)
		{
			return a.min.x <= b.max.x && a.max.x >= b.min.x && a.min.y <= b.max.y && a.max.y >= b.min.y && a.min.z <= b.max.z && a.max.z >= b.min.z;
		}
		bool Mine(Collider c)
		{
			for (Transform t = c.transform; t != null; t = t.par) if (t == transform) return true;
			return false;
		}
		/// <summary>Moves by motion. A solid collider met under the feet (within stepOffset of them) is stood
		/// on (CollisionFlags.Below); one in the way undoes the sideways part of the move (Sides). Each solid
		/// collider touched gets OnControllerColliderHit on this object; triggers entered, stayed in and
		/// left get OnTriggerEnter/Stay/Exit, on both sides.</summary>
		public CollisionFlags Move(Vector3 motion)
		{
			Vector3 start = transform.position;
			float startFoot = bounds.min.y;
			transform.position = start + motion;
			CollisionFlags flags = 0;
			var hits = new List<Collider>();
			var now = new List<Collider>();
			foreach (Collider c in Physics.All())
			{
				if (c == this || Mine(c)) continue;
				Bounds me = bounds, b = c.bounds;
				if (!Overlap(me, b)) continue;
				if (c.isTrigger) { now.Add(c); continue; }
				// Other character controllers are passed through here, unlike Unity, where
				// controllers block each other.
				if (c is CharacterController) continue;
				if (startFoot >= b.max.y - stepOffset)
				{
					transform.position = transform.position + new Vector3(0, b.max.y - me.min.y, 0);
					flags |= CollisionFlags.Below;
				}
				else
				{
					Vector3 p = transform.position;
					// The whole sideways part of the move is undone, whereas Unity's controller
					// slides along what it meets.
					transform.position = new Vector3(start.x, p.y, start.z);
					flags |= Sides;
				}
				hits.Add(c);
			}
			vel = (transform.position - start) / Time.deltaTime;
			foreach (Collider c in hits) Runtime.Send(go, "OnControllerColliderHit", new ControllerColliderHit(this, c));
			foreach (Collider c in now) Touch(c, inside.Contains(c) ? "OnTriggerStay" : "OnTriggerEnter");
			foreach (Collider c in inside) if (!now.Contains(c) && c != null) Touch(c, "OnTriggerExit");
			inside.Clear();
			inside.AddRange(now);
			return flags;
		}
		void Touch(Collider trigger, string message)
		{
			Runtime.Send(trigger.gameObject, message, this);
			Runtime.Send(go, message, trigger);
		}
	}

	/// <summary>What OnControllerColliderHit is sent (internal: no game script takes it).</summary>
	internal sealed class ControllerColliderHit
	{
		internal readonly CharacterController controller;
		internal readonly Collider collider;
		internal ControllerColliderHit(CharacterController controller, Collider collider) { this.controller = controller; this.collider = collider; }
	}

	/// <summary>
	/// Only holds values in this stub: nothing moves the body or applies gravity or velocity,
	/// unlike Unity's simulated Rigidbody.
	/// </summary>
	public sealed class Rigidbody : Component
	{
		public RigidbodyConstraints constraints;
		public Vector3 velocity;
		public bool isKinematic, useGravity = true;
	}

	public sealed class Physics
	{
		Physics() { }
		internal static List<Collider> All()
		{
			var list = new List<Collider>();
			foreach (GameObject g in Runtime.objects)
				if (!g.destroyed && g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is Collider col && col.enabled && !col.destroyed) list.Add(col);
			return list;
		}
		static List<RaycastHit> Cast(Ray ray, float distance, int layerMask)
		{
			var hits = new List<RaycastHit>();
			foreach (Collider c in All())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float t = c.Intersect(ray);
				if (t >= 0 && t <= distance) hits.Add(new RaycastHit(c, ray.origin + ray.direction * t, t));
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits;
		}
		public static RaycastHit[] RaycastAll(Ray ray) { return Cast(ray, float.PositiveInfinity, -5).ToArray(); }
		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask) { return Cast(ray, distance, layerMask).ToArray(); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask)
		{
			List<RaycastHit> hits = Cast(ray, distance, layerMask);
			hitInfo = hits.Count > 0 ? hits[0] : new RaycastHit();
			return hits.Count > 0;
		}
	}

	public sealed class Camera : Behaviour
	{
		internal float fieldOfView = 60f, near = 0.3f;
		internal static Camera current;
		public Color backgroundColor = new Color(0.192f, 0.302f, 0.475f, 0.02f);

		public static Camera mainCamera
		{
			get
			{
				Camera first = null;
				foreach (GameObject g in Runtime.objects)
				{
					if (g.destroyed || !g.activeInHierarchy) continue;
					foreach (Component c in g.components)
						if (c is Camera cam && cam.enabled && !cam.destroyed)
						{
							if (g.tag == "MainCamera") return cam;
							if (first == null) first = cam;
						}
				}
				// With no enabled camera tagged MainCamera this stub returns the first enabled
				// camera found, whereas Unity's main camera is null then.
				return first;
			}
		}
		public static void SetupCurrent(Camera cur) { current = cur; }

		float Tan { get { return (float)Math.Tan(fieldOfView * Math.PI / 360.0); } }
		float Aspect { get { return (float)Screen.width / Screen.height; } }
		/// <summary>Screen pixels (y from the bottom) and z the distance in front of the camera.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Rotate(Quaternion.Inverse(transform.rotation), position - transform.position);
			if (Math.Abs(l.z) < 1e-6f) l.z = 1e-6f;
			float nx = l.x / (l.z * Tan * Aspect), ny = l.y / (l.z * Tan);
			return new Vector3((nx + 1) * 0.5f * Screen.width, (ny + 1) * 0.5f * Screen.height, l.z);
		}
		public Ray ScreenPointToRay(Vector3 position)
		{
			float nx = position.x / Screen.width * 2 - 1, ny = position.y / Screen.height * 2 - 1;
			Vector3 l = new Vector3(nx * Tan * Aspect, ny * Tan, 1);
			Vector3 d = Quaternion.Rotate(transform.rotation, l);
			return new Ray(transform.position + d * near, d);
		}
	}
}
