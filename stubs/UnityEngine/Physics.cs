// Stands in for the Unity engine: box colliders, ray casts, the character controller, rigid bodies
// and the navigation agent, each as plain as the scripts allow.
using System;

namespace UnityEngine {

// A box (center, size) in its object's space, axis-aligned in the world.
public class Collider : Component {

	public bool enabled = true;
	public Vector3 center;
	public Vector3 size = new Vector3(1, 1, 1);

	internal virtual Vector3 Size { get { return size; } }
	internal Vector3 Min { get { return transform.position + transform.rotation * center - Size * 0.5f; } }
	internal Vector3 Max { get { return Min + Size; } }
	internal bool Solid { get { return enabled && gameObject.activeInHierarchy; } }

	internal bool Contains(Vector3 p)
	{
		Vector3 min = Min, max = Max;
		return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y && p.z >= min.z && p.z <= max.z;
	}
}

public class CharacterController : Collider {

	public float height = 2;
	public float radius = 0.5f;
	public bool isGrounded;

	internal override Vector3 Size { get { return new Vector3(radius * 2, height, radius * 2); } }

	// Moves freely, but a downward move stops on top of the first collider beneath.
	public void Move(Vector3 motion)
	{
		Vector3 p = transform.position + new Vector3(motion.x, 0, motion.z);
		float bottom = p.y + center.y - height / 2, floor = float.NegativeInfinity;
		foreach (Collider o in Engine.All<Collider>())
		{
			if (motion.y > 0 || o == this || !o.Solid)
			{
				continue;
			}
			Vector3 min = o.Min, max = o.Max;
			if (max.y <= bottom + 1e-4f && p.x + radius > min.x && p.x - radius < max.x && p.z + radius > min.z && p.z - radius < max.z)
			{
				floor = Math.Max(floor, max.y);
			}
		}
		isGrounded = bottom + motion.y <= floor;
		p.y += isGrounded ? floor - bottom : motion.y;
		transform.position = p;
	}
}

public struct RaycastHit {

	public Collider collider;
	public Vector3 point;
	public Vector3 normal;
}

public static class Physics {

	public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
	{
		return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
	}

	// Hits the nearest enabled collider on a layer in the mask, skipping any the ray starts inside.
	public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
	{
		hitInfo = new RaycastHit();
		Vector3 d = direction.normalized;
		float best = maxDistance;
		foreach (Collider col in Engine.All<Collider>())
		{
			if (!col.Solid || (layerMask & (1 << col.gameObject.layer)) == 0)
			{
				continue;
			}
			Vector3 min = col.Min, max = col.Max;
			float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
			int axis = 0;
			bool inside = col.Contains(origin);
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					exit = origin[i] < min[i] || origin[i] > max[i] ? -1 : exit;
					continue;
				}
				float a = (min[i] - origin[i]) / d[i], b = (max[i] - origin[i]) / d[i];
				if (Math.Min(a, b) > enter)
				{
					enter = Math.Min(a, b);
					axis = i;
				}
				exit = Math.Min(exit, Math.Max(a, b));
			}
			if (!inside && enter <= exit && enter >= 0 && enter <= best)
			{
				best = enter;
				hitInfo.collider = col;
				hitInfo.point = origin + d * enter;
				hitInfo.normal = new Vector3(axis == 0 ? -Math.Sign(d.x) : 0, axis == 1 ? -Math.Sign(d.y) : 0, axis == 2 ? -Math.Sign(d.z) : 0);
			}
		}
		return hitInfo.collider != null;
	}
}

public enum ForceMode { Impulse }

public class Rigidbody : Component {

	public bool isKinematic;
	public Vector3 velocity;

	public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode) { velocity += force; }

	// Falls under gravity each fixed step unless kinematic.
	internal void Step()
	{
		if (!isKinematic && gameObject.activeInHierarchy)
		{
			velocity.y -= 9.81f * Time.fixedDeltaTime;
			transform.position += velocity * Time.fixedDeltaTime;
		}
	}
}

// Walks its object straight to destination at speed, facing the way it goes and stopping exactly on
// it; it waits before the collider of an enabled obstacle.
public class NavMeshAgent : Behaviour {

	public float speed = 3.5f;
	public Vector3 velocity;
	Vector3 target;
	bool hasPath;

	// An agent stays where it is until it is given a destination.
	public Vector3 destination { get { return target; } set { target = value; hasPath = true; } }

	internal void Step()
	{
		Vector3 from = transform.position, to = destination - from;
		Vector3 next = to.magnitude <= speed * Time.deltaTime ? destination : from + to.normalized * speed * Time.deltaTime;
		velocity = Vector3.zero;
		if (!enabled || !hasPath || !gameObject.activeInHierarchy || Time.deltaTime <= 0)
		{
			return;
		}
		foreach (NavMeshObstacle o in FindObjectsOfType<NavMeshObstacle>())
		{
			Collider c = o.GetComponent<Collider>();
			if (o.enabled && c != null && c.Contains(next) && !c.Contains(from))
			{
				return;
			}
		}
		if (to.x != 0 || to.z != 0)
		{
			transform.rotation = Quaternion.LookRotation(new Vector3(to.x, 0, to.z));
		}
		transform.position = next;
		velocity = (next - from) / Time.deltaTime;
	}
}

public class NavMeshObstacle : Behaviour {
}
}
