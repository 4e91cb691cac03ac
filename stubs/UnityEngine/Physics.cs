// Stand-in for the Unity engine's physics: colliders, rigidbodies and scene queries. Nothing is
// simulated; bodies keep what is set and forces change their velocities, queries test the world
// bounds (axis-aligned boxes) of the colliders, and the host delivers trigger and collision messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }

	public enum RigidbodyInterpolation { None = 0, Interpolate = 1 }

	public static class Physics
	{
		const int DefaultLayers = ~(1 << 2);
		static readonly List<KeyValuePair<Collider, Collider>> ignored = new List<KeyValuePair<Collider, Collider>>();

		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		internal static void Reset()
		{
			gravity = new Vector3(0f, -9.81f, 0f);
			ignored.Clear();
		}

		public static void IgnoreCollision(Collider a, Collider b, bool ignore = true)
		{
			ignored.RemoveAll(p => p.Key == a && p.Value == b || p.Key == b && p.Value == a);
			if (ignore)
				ignored.Add(new KeyValuePair<Collider, Collider>(a, b));
		}

		/// <summary>For the host: true when IgnoreCollision was set for the pair.</summary>
		public static bool Ignores(Collider a, Collider b)
		{
			return ignored.Exists(p => p.Key == a && p.Value == b || p.Key == b && p.Value == a);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultLayers)
		{
			return Cast(origin, direction, distance, layerMask, out hitInfo);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = float.PositiveInfinity, int layerMask = DefaultLayers)
		{
			return Cast(ray.origin, ray.direction, distance, layerMask, out hitInfo);
		}

		public static bool Raycast(Ray ray, float distance = float.PositiveInfinity, int layerMask = DefaultLayers)
		{
			RaycastHit hit;
			return Cast(ray.origin, ray.direction, distance, layerMask, out hit);
		}

		public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultLayers)
		{
			RaycastHit hit;
			return Cast(start, end - start, (end - start).magnitude, layerMask, out hit);
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultLayers)
		{
			return Cast(start, end - start, (end - start).magnitude, layerMask, out hitInfo);
		}

		public static bool CheckSphere(Vector3 position, float radius, int layerMask = DefaultLayers)
		{
			return OverlapSphere(position, radius, layerMask).Length > 0;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = DefaultLayers)
		{
			List<Collider> found = new List<Collider>();
			foreach (Collider c in Colliders(layerMask))
				if (SqrDistance(position, c.bounds) <= radius * radius)
					found.Add(c);
			return found.ToArray();
		}

		public static bool CheckCapsule(Vector3 start, Vector3 end, float radius, int layerMask = DefaultLayers)
		{
			foreach (Collider c in Colliders(layerMask))
			{
				// The distance from the segment to the box is convex along the segment: a ternary search finds its least value.
				Bounds b = c.bounds;
				float lo = 0f, hi = 1f;
				for (int i = 0; i < 40; i++)
				{
					float t1 = lo + (hi - lo) / 3f, t2 = hi - (hi - lo) / 3f;
					if (SqrDistance(start + (end - start) * t1, b) < SqrDistance(start + (end - start) * t2, b))
						hi = t2;
					else
						lo = t1;
				}
				if (SqrDistance(start + (end - start) * ((lo + hi) * 0.5f), b) <= radius * radius)
					return true;
			}
			return false;
		}

		/// <summary>The enabled colliders of the active objects of the scene on the layers of the mask.</summary>
		static List<Collider> Colliders(int layerMask)
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.active || go.layer < 0 || go.layer > 31 || (layerMask & (1 << go.layer)) == 0)
					continue;
				foreach (Component c in go.components)
				{
					Collider collider = c as Collider;
					if (collider != null && collider.enabled)
						list.Add(collider);
				}
			}
			return list;
		}

		/// <summary>Nearest hit of the ray on the world bounds of the colliders; triggers are hit, as in Unity 3.</summary>
		static bool Cast(Vector3 origin, Vector3 direction, float distance, int layerMask, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float length = direction.magnitude;
			if (length == 0f)
				return false;
			Vector3 dir = direction / length;
			bool found = false;
			foreach (Collider c in Colliders(layerMask))
			{
				float d;
				Vector3 normal;
				if (RayBox(origin, dir, c.bounds, out d, out normal) && d <= distance && (!found || d < hit.distance))
				{
					found = true;
					hit.point = origin + dir * d;
					hit.normal = normal;
					hit.distance = d;
					hit.hitCollider = c;
				}
			}
			return found;
		}

		/// <summary>Slab test; a ray starting inside the box does not hit it.</summary>
		static bool RayBox(Vector3 origin, Vector3 dir, Bounds box, out float distance, out Vector3 normal)
		{
			distance = 0f;
			normal = Vector3.zero;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			Vector3 min = box.min, max = box.max;
			for (int i = 0; i < 3; i++)
			{
				float o = Axis(origin, i), d = Axis(dir, i), lo = Axis(min, i), hi = Axis(max, i);
				if (d == 0f)
				{
					if (o < lo || o > hi)
						return false;
					continue;
				}
				float t1 = (lo - o) / d, t2 = (hi - o) / d;
				if (Math.Min(t1, t2) > near)
				{
					near = Math.Min(t1, t2);
					normal = new Vector3(i == 0 ? -Math.Sign(d) : 0, i == 1 ? -Math.Sign(d) : 0, i == 2 ? -Math.Sign(d) : 0);
				}
				far = Math.Min(far, Math.Max(t1, t2));
			}
			if (near > far || near < 0f)
				return false;
			distance = near;
			return true;
		}

		static float SqrDistance(Vector3 p, Bounds box)
		{
			Vector3 min = box.min, max = box.max;
			float sum = 0f;
			for (int i = 0; i < 3; i++)
			{
				float v = Axis(p, i), gap = v < Axis(min, i) ? Axis(min, i) - v : v > Axis(max, i) ? v - Axis(max, i) : 0f;
				sum += gap * gap;
			}
			return sum;
		}

		static float Axis(Vector3 v, int i)
		{
			return i == 0 ? v.x : i == 1 ? v.y : v.z;
		}
	}

	public struct RaycastHit
	{
		internal Collider hitCollider;
		public Vector3 point;
		public Vector3 normal;
		public float distance;

		public Collider collider { get { return hitCollider; } }
		public Rigidbody rigidbody { get { return hitCollider != null ? hitCollider.attachedRigidbody : null; } }
		public Transform transform
		{
			get
			{
				Rigidbody body = rigidbody;
				return body != null ? body.transform : hitCollider != null ? hitCollider.transform : null;
			}
		}
	}

	public struct LayerMask
	{
		// The layers of the game's project: Unity's built-in ones and the user layers the scripts name.
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", null, null, null,
			"Triggers", "Drawings", "DrawingColliders", "Max", "Enemies" };
		int mask;

		public int value
		{
			get { return mask; }
			set { mask = value; }
		}

		public static implicit operator int(LayerMask m)
		{
			return m.mask;
		}

		public static implicit operator LayerMask(int i)
		{
			LayerMask m = new LayerMask();
			m.mask = i;
			return m;
		}

		public static int NameToLayer(string layerName)
		{
			return layerName == null ? -1 : Array.IndexOf(names, layerName);
		}

		public static string LayerToName(int layer)
		{
			return layer >= 0 && layer < names.Length && names[layer] != null ? names[layer] : "";
		}
	}

	public class PhysicMaterial : Object
	{
		/// <summary>The collider whose material property made this copy.</summary>
		internal Collider instanceOf;
		public float dynamicFriction = 0.6f;
		public float staticFriction = 0.6f;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public PhysicMaterial sharedMaterial;

		/// <summary>Like Unity, reading it gives the collider a copy of its shared material of its own.</summary>
		public PhysicMaterial material
		{
			get
			{
				if (sharedMaterial == null || sharedMaterial.instanceOf != this)
				{
					PhysicMaterial instance = sharedMaterial != null ? (PhysicMaterial)Instantiate(sharedMaterial) : new PhysicMaterial();
					instance.name = (sharedMaterial != null ? sharedMaterial.name : "Default") + " (Instance)";
					instance.instanceOf = this;
					sharedMaterial = instance;
				}
				return sharedMaterial;
			}
			set { sharedMaterial = value; }
		}

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.rigidbody != null)
						return t.rigidbody;
				return null;
			}
		}

		/// <summary>The shape's box in the object's local space.</summary>
		internal virtual Bounds LocalBox()
		{
			return new Bounds(Vector3.zero, Vector3.zero);
		}

		internal virtual float Volume()
		{
			Vector3 s = Vector3.Scale(LocalBox().size, transform.lossyScale);
			return Math.Abs(s.x * s.y * s.z);
		}

		/// <summary>The world axis-aligned box around the corners of the local box.</summary>
		public virtual Bounds bounds
		{
			get
			{
				Bounds local = LocalBox();
				Vector3 e = local.extents;
				Vector3 min = transform.TransformPoint(local.center), max = min;
				for (int i = 0; i < 8; i++)
				{
					Vector3 p = transform.TransformPoint(local.center + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z));
					min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
					max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
				}
				return new Bounds((min + max) * 0.5f, max - min);
			}
		}

		internal float MaxScale()
		{
			Vector3 s = transform.lossyScale;
			return Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = new Vector3(1f, 1f, 1f);

		internal override Bounds LocalBox()
		{
			return new Bounds(center, size);
		}
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;

		internal override Bounds LocalBox()
		{
			return new Bounds(center, new Vector3(radius * 2f, radius * 2f, radius * 2f));
		}

		internal override float Volume()
		{
			float r = radius * MaxScale();
			return 4f / 3f * (float)Math.PI * r * r * r;
		}

		/// <summary>Unity scales a sphere by the largest axis of the scale.</summary>
		public override Bounds bounds
		{
			get
			{
				float d = 2f * radius * MaxScale();
				return new Bounds(transform.TransformPoint(center), new Vector3(d, d, d));
			}
		}
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		public float height = 2f;
		/// <summary>The axis of the capsule: 0 x, 1 y, 2 z.</summary>
		public int direction = 1;

		internal override Bounds LocalBox()
		{
			float r = radius * 2f, h = Math.Max(height, r);
			return new Bounds(center, new Vector3(direction == 0 ? h : r, direction == 1 ? h : r, direction == 2 ? h : r));
		}

		internal override float Volume()
		{
			float r = radius * MaxScale(), h = Math.Max(height * MaxScale() - 2f * r, 0f);
			return (float)Math.PI * r * r * (h + 4f / 3f * r);
		}
	}

	public class Rigidbody : Component
	{
		bool centerOfMassSet;
		Vector3 centerOfMassValue;
		internal bool sleeping;

		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public float maxAngularVelocity = 7f;
		public bool isKinematic;
		public bool useGravity = true;
		public bool freezeRotation;
		public bool detectCollisions = true;
		public bool useConeFriction;
		public RigidbodyInterpolation interpolation;

		public Vector3 position
		{
			get { return transform.position; }
			set { transform.position = value; }
		}

		/// <summary>In the body's space (rotated, unscaled); unless set, the volume-weighted centre of its colliders.</summary>
		public Vector3 centerOfMass
		{
			get
			{
				if (centerOfMassSet)
					return centerOfMassValue;
				Vector3 sum = Vector3.zero;
				float total = 0f;
				foreach (Collider c in AttachedColliders())
				{
					float v = Math.Max(c.Volume(), 1e-6f);
					sum += c.bounds.center * v;
					total += v;
				}
				return total == 0f ? Vector3.zero : Quaternion.Inverse(transform.rotation) * (sum / total - transform.position);
			}
			set
			{
				centerOfMassValue = value;
				centerOfMassSet = true;
			}
		}

		List<Collider> AttachedColliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (Component c in GetComponentsInChildren(typeof(Collider)))
				if (((Collider)c).attachedRigidbody == this)
					list.Add((Collider)c);
			return list;
		}

		public void SetDensity(float density)
		{
			float volume = 0f;
			foreach (Collider c in AttachedColliders())
				volume += c.Volume();
			if (volume > 0f)
				mass = density * volume;
		}

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic)
				return;
			sleeping = false;
			// Velocity changes at once, unlike Unity, which applies added forces in its next
			// physics step. For example, a Force-mode push of (10, 0, 0) on a mass of 2 with
			// fixedDeltaTime 0.02 adds (0.1, 0, 0) before this call returns.
			velocity += Change(force, mode);
		}

		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force)
		{
			AddForce(new Vector3(x, y, z), mode);
		}

		public void AddRelativeForce(Vector3 force)
		{
			AddForce(transform.TransformDirection(force));
		}

		/// <summary>The stand-in has no inertia tensor: torque turns the body as force moves it, by its mass.</summary>
		public void AddTorque(Vector3 torque)
		{
			if (isKinematic || freezeRotation)
				return;
			sleeping = false;
			angularVelocity += Change(torque, ForceMode.Force);
			if (angularVelocity.magnitude > maxAngularVelocity)
				angularVelocity = angularVelocity.normalized * maxAngularVelocity;
		}

		public void AddRelativeTorque(Vector3 torque)
		{
			AddTorque(transform.TransformDirection(torque));
		}

		public void AddForceAtPosition(Vector3 force, Vector3 position)
		{
			AddForce(force);
			AddTorque(Cross(position - WorldCenterOfMass(), force));
		}

		public Vector3 GetPointVelocity(Vector3 worldPoint)
		{
			return velocity + Cross(angularVelocity, worldPoint - WorldCenterOfMass());
		}

		public void MovePosition(Vector3 position)
		{
			// The transform moves at once, unlike Unity, where MovePosition moves the body during
			// the next physics step.
			transform.position = position;
		}

		public void Sleep()
		{
			sleeping = true;
			velocity = Vector3.zero;
			angularVelocity = Vector3.zero;
		}

		public void WakeUp()
		{
			sleeping = false;
		}

		Vector3 Change(Vector3 force, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force:
					return force / mass * Time.fixedDeltaTime;
				case ForceMode.Acceleration:
					return force * Time.fixedDeltaTime;
				case ForceMode.Impulse:
					return force / mass;
				default:
					return force;
			}
		}

		Vector3 WorldCenterOfMass()
		{
			return transform.position + transform.rotation * centerOfMass;
		}

		static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}
	}

	public class ConstantForce : Behaviour
	{
		public Vector3 force;
		public Vector3 torque;
	}

	public struct ContactPoint
	{
		Vector3 contactPoint;
		Vector3 contactNormal;
		Collider thisOne;
		Collider otherOne;

		public ContactPoint(Vector3 point, Vector3 normal, Collider thisCollider, Collider otherCollider)
		{
			contactPoint = point;
			contactNormal = normal;
			thisOne = thisCollider;
			otherOne = otherCollider;
		}

		public Vector3 point { get { return contactPoint; } }
		public Vector3 normal { get { return contactNormal; } }
		public Collider thisCollider { get { return thisOne; } }
		public Collider otherCollider { get { return otherOne; } }
	}

	/// <summary>What OnCollisionEnter/Stay/Exit receive; the host builds it. Collider, rigidbody and
	/// gameObject are those of the other object.</summary>
	public class Collision
	{
		readonly Collider other;
		readonly Vector3 velocity;
		readonly Vector3 impulse;
		readonly ContactPoint[] points;

		public Collision(Collider otherCollider, Vector3 relativeVelocity, Vector3 impactForceSum, ContactPoint[] contacts)
		{
			other = otherCollider;
			velocity = relativeVelocity;
			impulse = impactForceSum;
			points = contacts;
		}

		/// <summary>One contact at the point of the other's bounds nearest this collider's centre, its normal
		/// pointing at this collider; the impulse is what stops the relative velocity of the two masses.</summary>
		public Collision(Collider thisCollider, Collider otherCollider, Vector3 relativeVelocity)
		{
			other = otherCollider;
			velocity = relativeVelocity;
			Vector3 center = thisCollider.bounds.center, min = otherCollider.bounds.min, max = otherCollider.bounds.max;
			Vector3 point = new Vector3(Mathf.Clamp(center.x, min.x, max.x), Mathf.Clamp(center.y, min.y, max.y), Mathf.Clamp(center.z, min.z, max.z));
			Vector3 normal = (center - point).magnitude > 0f ? (center - point).normalized : Vector3.up;
			points = new ContactPoint[] { new ContactPoint(point, normal, thisCollider, otherCollider) };
			float a = Mass(thisCollider.attachedRigidbody), b = Mass(otherCollider.attachedRigidbody);
			float reduced = float.IsInfinity(a) ? (float.IsInfinity(b) ? 0f : b) : float.IsInfinity(b) ? a : a * b / (a + b);
			impulse = relativeVelocity * reduced;
		}

		static float Mass(Rigidbody body)
		{
			return body == null || body.isKinematic ? float.PositiveInfinity : body.mass;
		}

		public Collider collider { get { return other; } }
		public Rigidbody rigidbody { get { return other.attachedRigidbody; } }
		public Transform transform { get { return rigidbody != null ? rigidbody.transform : other.transform; } }
		public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : other.gameObject; } }
		public Vector3 relativeVelocity { get { return velocity; } }
		public Vector3 impactForceSum { get { return impulse; } }
		public ContactPoint[] contacts { get { return points; } }
	}
}
