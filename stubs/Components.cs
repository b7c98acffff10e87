// Stand-in for Unity's components (namespace UnityEngine): plain effects a test or a reader of the
// output can see, no physics and no rendering. Moving a CharacterController adds the motion to the
// position, forces change a Rigidbody's velocity, and the rest record what they were asked.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public static Camera main => Engine.scene.Where (g => g.activeSelf && g.tag == "MainCamera").Select (g => g.GetComponent<Camera> ()).FirstOrDefault (c => c != null && c.enabled);
	}

	public class Animation : Behaviour
	{
	}

	public class Animator : Behaviour
	{
		public readonly List<string> asked = new List<string> ();

		/// <summary>
		/// The stub uses string.GetHashCode, which .NET randomises per process, unlike Unity, whose
		/// hashes stay the same between runs.
		/// </summary>
		public static int StringToHash (string name) => name.GetHashCode ();

		public void SetBool (string name, bool value) => asked.Add (name + " " + value);

		public void Play (int stateNameHash) => asked.Add ("Play " + stateNameHash);

		public void Rebind () => asked.Add ("Rebind");
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play () => isPlaying = true;

		public void Stop () => isPlaying = false;
	}

	public enum RigidbodyConstraints
	{
		None = 0, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints;
		public float mass = 1;
		public Vector3 velocity;

		public void AddForce (Vector3 force) => velocity += force * (1 / mass);

		public void AddExplosionForce (float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			var away = transform.position - explosionPosition;
			if (away.magnitude <= explosionRadius)
				AddForce (away.normalized * explosionForce);
		}
	}

	public class Collider : Behaviour
	{
	}

	public class BoxCollider : Collider
	{
	}

	public class CharacterController : Collider
	{
		public float height;
		public Vector3 center;
		public bool isGrounded { get; private set; }

		public void Move (Vector3 motion)
		{
			transform.position += motion;
			// The stub counts any motion with y at or below zero as grounded, with no collision at
			// all, unlike Unity, which sets isGrounded from contact.
			isGrounded = motion.y <= 0;
		}
	}

	public class ControllerColliderHit
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody> ();
	}

	public static class Physics
	{
		internal static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)> ();

		public static void IgnoreLayerCollision (int layer1, int layer2, bool ignore)
		{
			if (ignore)
				ignored.Add ((layer1, layer2));
			else
				ignored.Remove ((layer1, layer2));
		}

		public static bool GetIgnoreLayerCollision (int layer1, int layer2) => ignored.Contains ((layer1, layer2));
	}

	public class Renderer : Behaviour
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Color color;
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public void PlayOneShot (AudioClip clip) => Debug.Log ("sound: " + clip.name);
	}
}
