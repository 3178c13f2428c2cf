// Stands in for the Unity engine's physics, plain: box and sphere colliders with world bounds,
// rigidbodies moved by their velocity, trigger and collision messages for overlapping bounds,
// raycasts and sphere overlaps. No bounce and no separation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force, Impulse }

	public abstract class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;

		public abstract Bounds bounds { get; }

		internal Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parentTransform) {
					Rigidbody body = t.GetComponent<Rigidbody>();
					if (body != null) {
						return body;
					}
				}
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public override Bounds bounds {
			get {
				Vector3 half = Vector3.Scale(size * 0.5f, transform.WorldScale);
				Quaternion r = transform.rotation;
				Vector3 extents = Vector3.zero;
				foreach (Vector3 axis in new[] { Vector3.right, Vector3.up, Vector3.forward }) {
					Vector3 e = r * Vector3.Scale(axis, half);
					extents += new Vector3(Math.Abs(e.x), Math.Abs(e.y), Math.Abs(e.z));
				}
				return new Bounds(transform.TransformPoint(center), extents * 2);
			}
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;

		public override Bounds bounds {
			get {
				Vector3 s = transform.WorldScale;
				float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
				return new Bounds(transform.TransformPoint(center), Vector3.one * r * 2);
			}
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1;
		public bool isKinematic;
		public bool useGravity = true;
		[NonSerialized] Vector3 spin;

		// forces leave a kinematic body alone
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (!isKinematic) {
				velocity += mode == ForceMode.Impulse ? force / mass : force * Time.deltaTime / mass;
			}
		}

		/// <summary>
		/// The position is ignored, so no spin results, unlike Unity, which adds torque when the
		/// force acts off the centre of mass.
		/// </summary>
		public void AddForceAtPosition(Vector3 force, Vector3 position)
		{
			AddForce(force);
		}

		/// <summary>
		/// Torque becomes spin through deltaTime over mass, with no inertia tensor and no angular
		/// drag, unlike Unity, which uses both.
		/// </summary>
		public void AddTorque(float x, float y, float z)
		{
			if (!isKinematic) {
				spin += new Vector3(x, y, z) * Time.deltaTime / mass;
			}
		}

		internal void Move(float dt)
		{
			if (useGravity) {
				velocity += Physics.gravity * dt;
			}
			transform.position += velocity * dt;
			if (spin.sqrMagnitude > 0) {
				transform.rotation = Quaternion.Euler(spin * Mathf.Rad2Deg * dt) * transform.rotation;
			}
		}
	}

	public class HingeJoint : Component
	{
		public Rigidbody connectedBody;
	}

	public struct ContactPoint
	{
		public Collider thisCollider;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Collider collider;
		public Rigidbody rigidbody;
		public ContactPoint[] contacts;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public static class Physics
	{
		static readonly Vector3 down = new Vector3(0, -9.81f, 0);
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static Vector3 gravity { get { return down; } }

		static List<Collider> Colliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Host.Live()) {
				if (!go.activeInHierarchy) {
					continue;
				}
				foreach (Component c in go.components) {
					if (c is Collider collider && collider.enabled && !c.destroyed) {
						list.Add(collider);
					}
				}
			}
			return list;
		}

		static bool Moving(Collider c)
		{
			Rigidbody body = c.attachedRigidbody;
			return body != null && !body.isKinematic;
		}

		internal static void Step(float dt)
		{
			foreach (GameObject go in Host.Live()) {
				Rigidbody body = go.activeInHierarchy ? go.GetComponent<Rigidbody>() : null;
				if (body != null && !body.isKinematic) {
					body.Move(dt);
				}
			}
			List<Collider> all = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++) {
				for (int j = i + 1; j < all.Count; j++) {
					Collider a = all[i], b = all[j];
					Rigidbody body = a.attachedRigidbody;
					if (a.gameObject == b.gameObject || (body != null && body == b.attachedRigidbody)) {
						continue;
					}
					// Any overlap with a trigger sends trigger messages, even with no rigidbody on
					// either side, whereas Unity needs a rigidbody on at least one of them.
					bool trigger = a.isTrigger || b.isTrigger;
					if (!(trigger || Moving(a) || Moving(b)) || !a.bounds.Overlaps(b.bounds)) {
						continue;
					}
					now.Add((a, b));
					bool enter = !touching.Contains((a, b));
					if (trigger) {
						Tell(a, b, enter ? "OnTriggerEnter" : "OnTriggerStay", b);
						Tell(b, a, enter ? "OnTriggerEnter" : "OnTriggerStay", a);
					} else {
						Tell(a, b, enter ? "OnCollisionEnter" : "OnCollisionStay", Hit(a, b));
						Tell(b, a, enter ? "OnCollisionEnter" : "OnCollisionStay", Hit(b, a));
					}
				}
			}
			// Only trigger pairs get an exit message here, whereas Unity also sends
			// OnCollisionExit when colliding bodies part.
			foreach ((Collider a, Collider b) in touching) {
				if (!now.Contains((a, b)) && a && b && a.enabled && b.enabled && (a.isTrigger || b.isTrigger)) {
					Tell(a, b, "OnTriggerExit", b);
					Tell(b, a, "OnTriggerExit", a);
				}
			}
			touching = now;
		}

		static Collision Hit(Collider self, Collider other)
		{
			return new Collision {
				gameObject = other.gameObject,
				collider = other,
				rigidbody = other.attachedRigidbody,
				contacts = new[] { new ContactPoint { thisCollider = self } }
			};
		}

		static void Tell(Collider receiver, Collider other, string message, object argument)
		{
			if (!receiver || !other) {
				return;
			}
			foreach (Component c in receiver.gameObject.components.ToArray()) {
				Host.Send(c, message, argument);
			}
		}

		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float nearest = float.PositiveInfinity, distance;
			foreach (Collider c in Colliders()) {
				// Rays test each collider's axis-aligned bounds, not its true shape as in Unity.
				if (c.bounds.Entered(ray, out distance) && distance < nearest) {
					nearest = distance;
					hit.collider = c;
					hit.point = ray.origin + ray.direction * distance;
				}
			}
			return hit.collider != null;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
		{
			return Raycast(new Ray(origin, direction), out hit);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Colliders()) {
				Bounds b = c.bounds;
				Vector3 nearest = new Vector3(
					Mathf.Clamp(position.x, b.min.x, b.max.x),
					Mathf.Clamp(position.y, b.min.y, b.max.y),
					Mathf.Clamp(position.z, b.min.z, b.max.z));
				if (Vector3.Distance(nearest, position) <= radius) {
					found.Add(c);
				}
			}
			return found.ToArray();
		}
	}
}
