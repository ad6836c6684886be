// Stand-in for the Unity engine (UnityEngine): rigidbodies, colliders, joints and collision data
// as plain values; nothing is simulated, and the host sends trigger and collision messages. Not Unity.
namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
	public enum RigidbodyConstraints { None = 0, FreezePositionZ = 8, FreezeRotationZ = 64 }
	public enum ConfigurableJointMotion { Locked, Limited, Free }
	public enum JointDriveMode { None, Position }

	public class Rigidbody : Component
	{
		public bool isKinematic, useGravity = true;
		public Vector3 velocity;
		public float drag, angularDrag = 0.05f, mass = 1;
		public RigidbodyConstraints constraints;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }

		internal Vector3 angularVelocity;
		public void AddTorque(Vector3 torque) { if (!isKinematic) angularVelocity += torque * (Time.deltaTime > 0 ? Time.deltaTime : 0.02f) / mass; }
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			// Force and Acceleration are scaled by the frame's Time.deltaTime (0.02 when it is
			// zero) and change velocity at once, whereas Unity scales them by its fixed timestep
			// and applies them at its next physics step.
			float dt = Time.deltaTime > 0 ? Time.deltaTime : 0.02f;
			switch (mode)
			{
				case ForceMode.Force: velocity += force * dt / mass; break;
				case ForceMode.Acceleration: velocity += force * dt; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}
	}

	public class ConstantForce : Component
	{
		public Vector3 force;
	}

	public struct Bounds
	{
		public Vector3 center, size;
	}

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public virtual Bounds bounds { get { return new Bounds { center = transform.position, size = transform.lossyScale }; } }
	}
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one, center;
		/// <summary>
		/// Rotation is ignored and the box is treated as axis-aligned, whereas Unity's bounds
		/// enclose the rotated box.
		/// </summary>
		public override Bounds bounds { get { return new Bounds { center = transform.TransformPoint(center), size = Vector3.Scale(size, transform.lossyScale) }; } }
	}
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}
	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f, height = 2;
		public int direction = 1;
	}

	public class Joint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 anchor;
	}
	public class FixedJoint : Joint { }
	public class SpringJoint : Joint
	{
		public float spring = 10, damper = 0.2f, minDistance, maxDistance;
	}
	public struct SoftJointLimit
	{
		public float limit, bounciness, spring, damper;
	}
	public struct JointDrive
	{
		public JointDriveMode mode;
		public float positionSpring, positionDamper, maximumForce;
	}
	public class ConfigurableJoint : Joint
	{
		public ConfigurableJointMotion xMotion, yMotion, zMotion, angularXMotion, angularYMotion, angularZMotion;
		public SoftJointLimit linearLimit, angularZLimit;
		public JointDrive xDrive, yDrive;
		public Vector3 targetPosition;
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
		public Collider otherCollider;
	}
	/// <summary>Built by the host, which sends it with OnCollisionEnter and the like.</summary>
	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts = new ContactPoint[0];
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.rigidbody; } }
	}
	public struct RaycastHit
	{
		public Transform transform;
		public Vector3 point;
	}
	public struct Ray
	{
		public Vector3 origin, direction;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit); }
		/// <summary>The nearest enabled collider of the active scene objects whose bounds the ray enters ahead of its origin.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float nearest = float.PositiveInfinity;
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
			{
				// Hits are tested against each collider's bounds box rather than its shape, as
				// Unity would use.
				float enter = Enter(c.bounds, origin, direction);
				if (!c.enabled || enter >= nearest) continue;
				nearest = enter;
				hit.transform = c.transform;
				hit.point = origin + direction * enter;
			}
			return hit.transform != null;
		}
		/// <summary>Where along the ray it enters the box (slab test), or infinity when it misses or starts inside.</summary>
		static float Enter(Bounds b, Vector3 origin, Vector3 direction)
		{
			float[] o = { origin.x, origin.y, origin.z }, d = { direction.x, direction.y, direction.z };
			float[] min = { b.center.x - b.size.x / 2, b.center.y - b.size.y / 2, b.center.z - b.size.z / 2 };
			float[] max = { b.center.x + b.size.x / 2, b.center.y + b.size.y / 2, b.center.z + b.size.z / 2 };
			float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (d[i] == 0)
				{
					if (o[i] < min[i] || o[i] > max[i]) return float.PositiveInfinity;
					continue;
				}
				float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
				enter = System.Math.Max(enter, System.Math.Min(t1, t2));
				exit = System.Math.Min(exit, System.Math.Max(t1, t2));
			}
			return enter > 0 && enter <= exit ? enter : float.PositiveInfinity;
		}
		/// <summary>
		/// Does nothing here; in Unity it stops collisions between the two layers.
		/// </summary>
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore) { }
	}
}
