// Stand-in for the Unity engine: colliders sized by the host (sphere or box, boxes axis-aligned), contacts,
// raycasts and the camera's projections.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>A sphere when radius is above 0, else a box of the given size (both scaled by the object).</summary>
	public class Collider : Component {
		bool is_enabled = true;
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public float radius;

		public bool enabled {
			get { return is_enabled; }
			set { is_enabled = value; }
		}

		internal override bool Runs {
			get { return is_enabled && base.Runs; }
		}

		internal Vector3 Center(){
			return transform.TransformPoint(center);
		}

		internal Vector3 Extents(){
			Vector3 s = transform.LossyScale();
			return new Vector3(Math.Abs(s.x * size.x) / 2, Math.Abs(s.y * size.y) / 2, Math.Abs(s.z * size.z) / 2);
		}

		internal float Radius(){
			Vector3 s = transform.LossyScale();
			return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
		}

		internal Rigidbody Body(){
			for (Transform t = transform; t != null; t = t.parent_transform) {
				Rigidbody body = t.gameObject.GetComponent<Rigidbody>();
				if (body != null) {
					return body;
				}
			}
			return null;
		}

		/// <summary>The point of this collider nearest to p.</summary>
		internal Vector3 Closest(Vector3 p){
			Vector3 c = Center();
			if (radius > 0) {
				Vector3 d = p - c;
				float m = Vector3.Magnitude(d);
				return m <= Radius() ? p : c + d * (Radius() / m);
			}
			Vector3 e = Extents();
			return new Vector3(Math.Max(c.x - e.x, Math.Min(p.x, c.x + e.x)), Math.Max(c.y - e.y, Math.Min(p.y, c.y + e.y)), Math.Max(c.z - e.z, Math.Min(p.z, c.z + e.z)));
		}

		internal bool Touches(Collider other){
			if (radius > 0) {
				return Vector3.Distance(other.Closest(Center()), Center()) <= Radius();
			}
			if (other.radius > 0) {
				return other.Touches(this);
			}
			Vector3 a = Center(), b = other.Center(), ea = Extents(), eb = other.Extents();
			return Math.Abs(a.x - b.x) <= ea.x + eb.x && Math.Abs(a.y - b.y) <= ea.y + eb.y && Math.Abs(a.z - b.z) <= ea.z + eb.z;
		}

		/// <summary>The distance along the ray to this collider, or -1.</summary>
		internal float Hit(Ray ray){
			Vector3 c = Center();
			if (radius > 0) {
				Vector3 oc = ray.origin - c;
				float b = Vector3.Dot(oc, ray.direction), q = Vector3.Dot(oc, oc) - Radius() * Radius();
				float disc = b * b - q;
				if (disc < 0) {
					return -1;
				}
				float t = -b - (float)Math.Sqrt(disc);
				return t >= 0 ? t : (q <= 0 ? 0 : -1);
			}
			Vector3 e = Extents();
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] o = { ray.origin.x - c.x, ray.origin.y - c.y, ray.origin.z - c.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] h = { e.x, e.y, e.z };
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(d[i]) < 1e-8f) {
					if (Math.Abs(o[i]) > h[i]) {
						return -1;
					}
					continue;
				}
				float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			if (near > far || far < 0) {
				return -1;
			}
			return Math.Max(near, 0);
		}
	}

	/// <summary>Marks the objects whose colliders report contacts; it moves nothing by itself.</summary>
	public class Rigidbody : Component {
	}

	public class Collision {
		/// <summary>
		/// Only the other object is kept, while Unity's Collision also carries contact points,
		/// relative velocity and the colliders involved.
		/// </summary>
		internal GameObject other;

		public GameObject gameObject { get { return other; } }
	}

	public struct RaycastHit {
		internal Collider hit_collider;
		internal float hit_distance;

		public Collider collider { get { return hit_collider; } }
	}

	public static class Physics {
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance){
			hitInfo = new RaycastHit();
			float best = float.PositiveInfinity;
			foreach (Collider c in Colliders()) {
				float t = c.Hit(ray);
				// A collider holding the ray's origin counts as a hit at distance 0, because Hit
				// clamps to 0 there, unlike Unity, whose raycasts ignore colliders that the ray
				// starts inside.
				if (t >= 0 && t <= distance && t < best) {
					best = t;
					hitInfo.hit_collider = c;
					hitInfo.hit_distance = t;
				}
			}
			return (object)hitInfo.hit_collider != null;
		}

		static List<Collider> Colliders(){
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Engine.Live()) {
				foreach (Component c in go.components) {
					if (c is Collider && c.Runs) {
						list.Add((Collider)c);
					}
				}
			}
			return list;
		}

		/// <summary>Contacts between colliders where one side has a Rigidbody: Enter on the first frame, Stay after.</summary>
		internal static void Step(){
			List<Collider> list = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			List<Collider[]> contacts = new List<Collider[]>();
			for (int i = 0; i < list.Count; i++) {
				for (int j = i + 1; j < list.Count; j++) {
					Rigidbody a = list[i].Body(), b = list[j].Body();
					// Any Rigidbody on either side is enough here, while Unity also weighs the
					// kinematic and trigger settings before sending collision messages; this stub
					// has neither setting.
					if ((a == null && b == null) || (object)a == (object)b || !list[i].Touches(list[j])) {
						continue;
					}
					contacts.Add(new Collider[] { list[i], list[j] });
				}
			}
			foreach (Collider[] pair in contacts) {
				(Collider, Collider) key = (pair[0], pair[1]);
				now.Add(key);
				string message = touching.Contains(key) ? "OnCollisionStay" : "OnCollisionEnter";
				Send(pair[0], pair[1], message);
				Send(pair[1], pair[0], message);
			}
			// Pairs that stopped touching just drop out of the set with no message, unlike Unity,
			// which sends OnCollisionExit when a contact ends.
			touching = now;
		}

		/// <summary>Collision messages reach disabled scripts too, as in Unity.</summary>
		static void Send(Collider to, Collider other, string message){
			if (to.destroyed || other.destroyed) {
				return;
			}
			Collision collision = new Collision();
			collision.other = other.gameObject;
			foreach (Component c in to.gameObject.components.ToArray()) {
				if (c is MonoBehaviour && c.awoken && !c.destroyed) {
					Engine.Call(c, message, collision);
				}
			}
		}

		internal static void Reset(){
			touching.Clear();
		}
	}

	/// <summary>Perspective (fieldOfView) or orthographic (orthographicSize), over the whole screen.</summary>
	public class Camera : Behaviour {
		public float fieldOfView = 60;
		public bool orthographic;
		public float orthographicSize = 5;

		public static Camera main {
			get {
				foreach (GameObject go in Engine.Live()) {
					Camera c = go.GetComponent<Camera>();
					if (go.tag == "MainCamera" && c != null && c.enabled) {
						return c;
					}
				}
				return null;
			}
		}

		// Half extents of the view at distance 1 (perspective) or at any distance (orthographic).
		float HalfHeight(){
			return orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Math.PI / 360.0);
		}

		float Aspect(){
			return (float)Screen.width / Screen.height;
		}

		Vector3 Local(Vector3 screen, float z){
			float nx = 2 * screen.x / Screen.width - 1, ny = 2 * screen.y / Screen.height - 1;
			float h = HalfHeight(), scale = orthographic ? 1 : z;
			return new Vector3(nx * h * Aspect() * scale, ny * h * scale, z);
		}

		public Ray ScreenPointToRay(Vector3 position){
			Quaternion r = transform.rotation;
			if (orthographic) {
				return new Ray(transform.position + Quaternion.Rotate(r, Local(position, 0)), transform.forward);
			}
			return new Ray(transform.position, Quaternion.Rotate(r, Local(position, 1)));
		}

		/// <summary>The z of the position is the distance in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position){
			return transform.position + Quaternion.Rotate(transform.rotation, Local(position, position.z));
		}

		public Vector3 WorldToScreenPoint(Vector3 position){
			Vector3 l = Quaternion.Rotate(Quaternion.Inverse(transform.rotation), position - transform.position);
			float h = HalfHeight() * (orthographic ? 1 : l.z);
			if (h == 0) {
				return new Vector3(0, 0, l.z);
			}
			return new Vector3((l.x / (h * Aspect()) + 1) / 2 * Screen.width, (l.y / h + 1) / 2 * Screen.height, l.z);
		}
	}
}
