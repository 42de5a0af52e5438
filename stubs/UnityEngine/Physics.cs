// Stand-in for the game engine (UnityEngine): colliders, rays and an orthographic camera looking
// along +Z. Boxes are axis-aligned: a BoxCollider is centred on its transform, size x localScale.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;

		Vector3 half { get { Vector3 s = transform.localScale; return new Vector3(size.x * s.x, size.y * s.y, size.z * s.z) * 0.5f; } }

		internal bool Overlaps(BoxCollider other)
		{
			Vector3 d = transform.position - other.transform.position, h = half, o = other.half;
			return Math.Abs(d.x) < h.x + o.x && Math.Abs(d.y) < h.y + o.y && Math.Abs(d.z) < h.z + o.z;
		}

		/// <summary>How far along the ray it enters the box; -1 when it misses or starts inside.</summary>
		internal float Entry(Ray ray)
		{
			Vector3 c = transform.position, h = half;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			for (int axis = 0; axis < 3; axis++) {
				float o = ray.origin[axis] - c[axis], d = ray.direction[axis];
				if (d == 0) {
					if (Math.Abs(o) > h[axis]) return -1;
					continue;
				}
				float t1 = (-h[axis] - o) / d, t2 = (h[axis] - o) / d;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far && near >= 0 ? near : -1;
		}
	}

	public class WheelCollider : Collider
	{
		public float motorTorque;
		public float brakeTorque;
	}

	public class Rigidbody : Component { }

	/// <summary>What a script's OnCollisionEnter is told of the other side.</summary>
	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public static class Physics
	{
		/// <summary>The nearest active box, triggers included, that the ray enters within distance.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance = float.PositiveInfinity)
		{
			hit = new RaycastHit();
			foreach (BoxCollider box in Host.Boxes()) {
				float t = box.Entry(ray);
				if (t >= 0 && t <= distance) {
					distance = t;
					hit.collider = box;
				}
			}
			return hit.collider != null;
		}
	}

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5;

		float unitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }

		/// <summary>Screen pixels (origin bottom left) and a depth in front of the camera to a world point.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unitsPerPixel, c.y + (p.y - Screen.height / 2f) * unitsPerPixel, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			return new Vector3((w.x - c.x) / unitsPerPixel + Screen.width / 2f, (w.y - c.y) / unitsPerPixel + Screen.height / 2f, w.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), new Vector3(0, 0, 1)); }
	}
}
