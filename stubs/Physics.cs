// Stand-in for the game engine (not the engine): plain physics queries over axis-aligned box
// colliders. Nothing is simulated; a Rigidbody records the torque it is given.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		public int value { get; set; }
		/// <summary>
		/// Converts only from LayerMask to int; Unity also converts an int to a LayerMask
		/// implicitly.
		/// </summary>
		public static implicit operator int(LayerMask mask) { return mask.value; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
		// The transform of the Rigidbody that the collider belongs to (on its object or a parent), else
		// the collider's own.
		public Transform transform
		{
			get
			{
				for (Transform t = collider.transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody>() != null)
						return t;
				return collider.transform;
			}
		}
	}

	public abstract class Collider : Component
	{
		public bool isTrigger;

		internal abstract void Bounds(out Vector3 min, out Vector3 max);

		internal Vector3 Closest(Vector3 point)
		{
			Vector3 min, max;
			Bounds(out min, out max);
			return new Vector3(Mathf.Clamp(point.x, min.x, max.x), Mathf.Clamp(point.y, min.y, max.y), Mathf.Clamp(point.z, min.z, max.z));
		}

		internal bool Overlaps(Collider other)
		{
			Vector3 a, b, c, d;
			Bounds(out a, out b);
			other.Bounds(out c, out d);
			return a.x <= d.x && c.x <= b.x && a.y <= d.y && c.y <= b.y && a.z <= d.z && c.z <= b.z;
		}
	}

	// Axis-aligned: the object's position and scale place it; its rotation is not followed.
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;

		internal override void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 scale = transform.lossyScale;
			Vector3 middle = transform.position + Vector3.Scale(center, scale);
			Vector3 half = Vector3.Scale(size, scale) / 2;
			half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));
			min = middle - half;
			max = middle + half;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 torque;
		/// <summary>
		/// Only adds the vector to torque; Unity's Rigidbody has no such field and applies the
		/// torque over the following physics steps.
		/// </summary>
		public void AddTorque(float x, float y, float z) { torque += new Vector3(x, y, z); }
	}

	public static class Physics
	{
		// Every layer but 2, "Ignore Raycast": what rays and sphere checks without a mask search.
		public const int DefaultRaycastLayers = ~(1 << 2);

		// The colliders of live objects on the mask's layers.
		internal static List<Collider> Colliders(int layerMask)
		{
			List<Collider> found = new List<Collider>();
			foreach (GameObject o in Engine.objects)
				if (o.live && (layerMask & 1 << o.layer) != 0)
					foreach (Component c in o.components)
						if (c is Collider)
							found.Add((Collider)c);
			return found;
		}

		// The nearest box that the ray enters within maxDistance; one that holds the origin is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = maxDistance;
			bool found = false;
			foreach (Collider c in Colliders(layerMask))
			{
				Vector3 min, max;
				c.Bounds(out min, out max);
				float enter = 0, leave = best;
				int axis = -1;
				for (int i = 0; i < 3 && enter <= leave; i++)
				{
					if (Math.Abs(d[i]) < 1E-9f)
					{
						if (origin[i] < min[i] || origin[i] > max[i])
							leave = -1;
						continue;
					}
					float near = (min[i] - origin[i]) / d[i], far = (max[i] - origin[i]) / d[i];
					if (near > far)
					{
						float swap = near;
						near = far;
						far = swap;
					}
					if (near > enter)
					{
						enter = near;
						axis = i;
					}
					leave = Math.Min(leave, far);
				}
				if (axis < 0 || enter > leave)
					continue;
				Vector3 normal = axis == 0 ? new Vector3(-Math.Sign(d.x), 0, 0) : axis == 1 ? new Vector3(0, -Math.Sign(d.y), 0) : new Vector3(0, 0, -Math.Sign(d.z));
				hitInfo = new RaycastHit { point = origin + d * enter, normal = normal, distance = enter, collider = c };
				best = enter;
				found = true;
			}
			return found;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
		{
			return Raycast(origin, direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			return Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
		{
			RaycastHit hit;
			return Raycast(origin, direction, out hit, maxDistance, layerMask);
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers);
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
		{
			return Raycast(start, end - start, out hitInfo, Vector3.Distance(start, end), DefaultRaycastLayers);
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			return Colliders(layerMask).FindAll(c => Vector3.Distance(c.Closest(position), position) <= radius).ToArray();
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, -1); }
		public static bool CheckSphere(Vector3 position, float radius, int layerMask) { return OverlapSphere(position, radius, layerMask).Length > 0; }
		public static bool CheckSphere(Vector3 position, float radius) { return CheckSphere(position, radius, DefaultRaycastLayers); }
	}
}
