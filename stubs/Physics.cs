// Stand-in for Unity's 2D physics (UnityEngine.Rigidbody2D, BoxCollider2D, Physics2D, Collision2D) and the camera.
// Bodies fall and move as Player.Frame steps them; collisions are not solved here but sent by the host.
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode2D { Force, Impulse }

	public enum RigidbodyConstraints2D { None }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1;
		public float gravityScale = 1;
		bool kinematic;
		// Switching it on stops the body.
		public bool isKinematic
		{
			get { return kinematic; }
			set { if (value && !kinematic) velocity = Vector2.zero; kinematic = value; }
		}
		public RigidbodyConstraints2D constraints;

		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
		{
			velocity = velocity + (mode == ForceMode2D.Impulse ? force / mass : force / mass * Time.deltaTime);
		}
	}

	// A 1 x 1 box around the object's position, scaled by localScale.
	public class BoxCollider2D : Behaviour
	{
		internal bool Holds(Vector2 p)
		{
			var t = transform;
			return Mathf.Abs(p.x - t.position.x) <= Mathf.Abs(t.localScale.x) / 2 && Mathf.Abs(p.y - t.position.y) <= Mathf.Abs(t.localScale.y) / 2;
		}
	}

	public struct RaycastHit2D
	{
		public Transform transform;
		public Vector2 point;
		public static implicit operator bool(RaycastHit2D hit) => hit.transform != null;
	}

	public static class Physics2D
	{
		// The active collider holding the point, nearest the camera (lowest z).
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			var hit = Player.Objects.Where(o => o.activeSelf).Select(o => o.GetComponent<BoxCollider2D>())
				.Where(c => c != null && c.enabled && c.Holds(origin)).OrderBy(c => c.transform.position.z).FirstOrDefault();
			return new RaycastHit2D { transform = hit?.transform, point = origin };
		}
	}

	public struct Ray2D { }

	public class Collision2D
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}

	// The screen is the world here.
	public class Camera
	{
		public static Camera main { get; } = new Camera();
		public Vector3 ScreenToWorldPoint(Vector3 position) => position;
	}
}
