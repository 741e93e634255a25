// Stand-in for the Unity engine (not the engine): colliders, raycasts against collider boxes,
// rigid bodies that keep a velocity, collision data the host builds, and joints that only hold
// their settings. Physics is not simulated: the host delivers collisions and triggers.
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		// The nearest enabled collider of an active object whose box the ray crosses; as in the
		// engine, a box holding the ray's origin is not hit.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			foreach (GameObject go in Scene.objects)
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components)
				{
					BoxCollider box = c as BoxCollider;
					float t;
					if (box != null && box.enabled && !box.destroyed && box.Cross(ray, out t) && t < best)
					{
						best = t;
						hitInfo = new RaycastHit { collider = box, point = ray.GetPoint(t), distance = t };
					}
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		// Slab test against the axis-aligned box of the object's world position and scale.
		internal bool Cross(Ray ray, out float hit)
		{
			Vector3 scale = transform.lossyScale;
			Vector3 half = new Vector3(System.Math.Abs(scale.x * size.x), System.Math.Abs(scale.y * size.y), System.Math.Abs(scale.z * size.z)) / 2;
			Vector3 mid = transform.position + Vector3.Scale(scale, center);
			float tMin = 0, tMax = float.MaxValue;
			bool inside = true;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { mid.x - half.x, mid.y - half.y, mid.z - half.z }, hi = { mid.x + half.x, mid.y + half.y, mid.z + half.z };
			for (int i = 0; i < 3; i++)
			{
				inside &= o[i] >= lo[i] && o[i] <= hi[i];
				if (System.Math.Abs(d[i]) < 1e-6f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) { hit = 0; return false; }
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				tMin = System.Math.Max(tMin, System.Math.Min(t1, t2));
				tMax = System.Math.Min(tMax, System.Math.Max(t1, t2));
			}
			hit = tMin;
			return tMin <= tMax && !inside;
		}
	}

	public class Collider2D : Component
	{
		public bool isTrigger;
		public PhysicsMaterial2D sharedMaterial;
	}

	public class BoxCollider2D : Collider2D
	{
	}

	public class CircleCollider2D : Collider2D
	{
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float mass = 1.0f;
		public float drag;

		public void AddForce(Vector3 force) { velocity += force / mass * Time.deltaTime; }

		internal override void EngineUpdate(float dt)
		{
			transform.position += velocity * dt;
			velocity = velocity * Mathf.Clamp01(1 - drag * dt);
		}
	}

	public class Rigidbody2D : Component
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);

		public Vector2 velocity;
		public float mass = 1.0f;
		public float drag;
		public float angularDrag = 0.05f;
		public float gravityScale = 1.0f;

		public void AddForce(Vector2 force) { velocity += force / mass * Time.deltaTime; }
		public bool IsSleeping() { return velocity.sqrMagnitude < 0.0001f; }

		internal override void EngineUpdate(float dt)
		{
			velocity += gravity * gravityScale * dt;
			velocity = velocity * Mathf.Clamp01(1 - drag * dt);
			transform.position += (Vector3)(velocity * dt);
		}
	}

	public struct ContactPoint2D
	{
		public Collider2D collider { get; set; }
		public Collider2D otherCollider { get; set; }
		public Vector2 point { get; set; }
	}

	// Built by the host when it delivers a collision: the other object, its collider, the contacts.
	public class Collision2D
	{
		public GameObject gameObject { get; set; }
		public Collider2D collider { get; set; }
		public ContactPoint2D[] contacts { get; set; } = new ContactPoint2D[0];
		public Vector2 relativeVelocity { get; set; }
	}

	public class Joint : Component
	{
		public Vector3 connectedAnchor;
	}

	public class ConfigurableJoint : Joint
	{
		public SoftJointLimit linearLimit;
	}

	public class Joint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
		public bool collideConnected;
	}

	public class AnchoredJoint2D : Joint2D
	{
		public Vector2 anchor;
		public Vector2 connectedAnchor;
	}

	public class HingeJoint2D : AnchoredJoint2D
	{
		public bool useLimits;
		public bool useMotor;
		public JointAngleLimits2D limits;
		public JointMotor2D motor;
	}

	public class SpringJoint2D : AnchoredJoint2D
	{
		public float distance = 1.0f;
		public float dampingRatio;
		public float frequency;
	}
}
