// Stand-in for the Unity engine (namespace UnityEngine): not an engine, no physics and no rendering.
// It holds the types and members that the game's scripts call, one scene list, and the frame loop
// (Engine) that the host runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string _name;
		public virtual string name { get => _name; set => _name = value; }

		public override string ToString () => name + " (" + GetType ().Name + ")";

		internal Object Copy () => (Object) MemberwiseClone ();

		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation)
		{
			// The stub copies components member by member, skips children and always makes an
			// active copy, unlike Unity, which clones the whole hierarchy and keeps the original's
			// active state.
			var copy = new GameObject (original.name + "(Clone)") { tag = original.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var component in original.components.Skip (1))
				copy.Attach ((Component) component.Copy ());
			return copy;
		}

		// The object is removed at the end of the frame.
		public static void Destroy (Object gameObject) => Engine.destroyed.Add ((GameObject) gameObject);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken, started;
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public bool CompareTag (string tag) => gameObject.tag == tag;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine (IEnumerator routine) => Engine.Start (this, routine);

		public void StopCoroutine (Coroutine routine) => Engine.routines.Remove (routine);

		public void Invoke (string methodName, float time) => StartCoroutine (CallLater (methodName, time));

		IEnumerator CallLater (string methodName, float time)
		{
			yield return new WaitForSeconds (time);
			Engine.Call (this, methodName);
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform => (Transform) components[0];

		public GameObject (string name)
		{
			this.name = name;
			Attach (new Transform ());
			Engine.scene.Add (this);
		}

		public static GameObject[] FindGameObjectsWithTag (string tag) => Engine.scene.Where (g => g.activeSelf && g.tag == tag).ToArray ();

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		// On an active object Awake and OnEnable run at once; on an inactive one, when it is set active.
		public T AddComponent<T> () where T : Component, new () => (T) Attach (new T ());

		internal Component Attach (Component component)
		{
			component.gameObject = this;
			components.Add (component);
			if (activeSelf)
				Wake (component);
			return component;
		}

		void Wake (Component component)
		{
			if (!component.awoken) {
				component.awoken = true;
				Engine.Call (component, "Awake");
			}
			Engine.Call (component, "OnEnable");
		}

		public void SetActive (bool value)
		{
			if (value == activeSelf)
				return;
			activeSelf = value;
			// The stub has no hierarchy: deactivating an object leaves its children active and
			// updating, unlike Unity.
			foreach (var component in components.ToList ())
				if (value)
					Wake (component);
				else
					Engine.Call (component, "OnDisable");
		}

		// Calls the message method of that name on every component that has one, as the host does
		// to report a trigger or a hit.
		public void SendMessage (string methodName, object value)
		{
			// The stub ignores a message that no component takes, unlike Unity, whose SendMessage
			// logs an error by default.
			foreach (var component in components.ToList ())
				Engine.Call (component, methodName, value);
		}
	}

	public class Transform : Component
	{
		/// <summary>
		/// The stub keeps these as plain fields, so moving a parent does not move its children,
		/// unlike Unity.
		/// </summary>
		public Vector3 position, localPosition, localEulerAngles;
		public Quaternion rotation;
		readonly List<Transform> children = new List<Transform> ();
		Transform _parent;

		public Transform parent {
			get => _parent;
			set {
				_parent?.children.Remove (this);
				_parent = value;
				value?.children.Add (this);
			}
		}

		public Transform GetChild (int index) => children[index];
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal float time;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame
	{
	}

	public class HideInInspector : Attribute
	{
	}

	/// <summary>
	/// The host's side: the scene list and the frame loop.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<GameObject> scene = new List<GameObject> ();
		internal static readonly List<Coroutine> routines = new List<Coroutine> ();
		internal static readonly List<GameObject> destroyed = new List<GameObject> ();
		static int frame;

		// Disables the old scene's objects, so static events lose their handlers, and resets time,
		// input and the stored preferences.
		public static void NewScene ()
		{
			foreach (var gameObject in scene.ToList ())
				gameObject.SetActive (false);
			scene.Clear ();
			routines.Clear ();
			PlayerPrefs.ints.Clear ();
			Physics.ignored.Clear ();
			Input.acceleration = Input.mousePosition = Vector3.zero;
			Time.time = frame = 0;
			Time.timeScale = 1;
		}

		public static void Frame (float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			var behaviours = scene.Where (g => g.activeSelf).SelectMany (g => g.components).OfType<Behaviour> ().Where (b => b.enabled).ToList ();
			foreach (var behaviour in behaviours.Where (b => !b.started)) {
				behaviour.started = true;
				Call (behaviour, "Start");
			}
			foreach (var behaviour in behaviours)
				if (behaviour.enabled && behaviour.gameObject.activeSelf)
					Call (behaviour, "Update");
			foreach (var routine in routines.ToList ())
				if (routines.Contains (routine) && routine.owner.gameObject.activeSelf && frame >= routine.frame && Time.time >= routine.time)
					Step (routine);
			foreach (var gameObject in destroyed) {
				gameObject.SetActive (false);
				scene.Remove (gameObject);
			}
			destroyed.Clear ();
			Input.keys.Clear ();
			Input.mouseDown = Input.mouseUp = false;
		}

		internal static Coroutine Start (MonoBehaviour owner, IEnumerator routine)
		{
			var coroutine = new Coroutine { owner = owner, routine = routine };
			Step (coroutine);
			return coroutine;
		}

		// Runs the routine up to its next yield: null waits a frame, WaitForSeconds scaled time,
		// WaitForEndOfFrame the end of this frame.
		static void Step (Coroutine coroutine)
		{
			routines.Remove (coroutine);
			if (!coroutine.routine.MoveNext ())
				return;
			var wait = coroutine.routine.Current;
			coroutine.frame = wait is WaitForEndOfFrame ? frame : frame + 1;
			coroutine.time = wait is WaitForSeconds seconds ? Time.time + seconds.seconds : 0;
			routines.Add (coroutine);
		}

		// Message methods are private, so they are found by reflection.
		internal static void Call (Component component, string methodName, params object[] args)
		{
			var method = component.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			method?.Invoke (component, method.GetParameters ().Length == 0 ? null : args);
		}
	}

	public static class Time
	{
		public static float deltaTime, time, timeScale = 1;
	}

	public enum KeyCode
	{
		A, S, W, Space, UpArrow, DownArrow, JoystickButton0, JoystickButton1
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		internal static bool mouseDown, mouseUp;
		// The device's tilt, and the mouse, which stands for a touch.
		public static Vector3 acceleration, mousePosition;

		public static bool GetKeyDown (KeyCode key) => keys.Contains (key);

		public static bool GetMouseButtonDown (int button) => mouseDown;

		public static bool GetMouseButtonUp (int button) => mouseUp;

		// The host's side: each press or release counts for the next frame.
		public static void PressKey (KeyCode key) => keys.Add (key);

		public static void PressMouse (Vector3 at)
		{
			mousePosition = at;
			mouseDown = true;
		}

		public static void ReleaseMouse () => mouseUp = true;
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed value in the stub, unlike Unity, which reports the actual screen.
		/// </summary>
		public static int height = 1920;
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// The stub keeps preferences only in memory, unlike Unity, which saves them between runs.
		/// </summary>
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

		public static int GetInt (string key) => ints.TryGetValue (key, out int value) ? value : 0;

		public static void SetInt (string key, int value) => ints[key] = value;
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3 ();
		public float magnitude => (float) Math.Sqrt (x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : zero;

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);

		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp (t, 0, 1);

		public override string ToString () => $"({x:F2}, {y:F2}, {z:F2})";
	}

	// Kept as Euler angles, which is all the scripts read or write.
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion identity => new Quaternion ();

		public static Quaternion Euler (float x, float y, float z) => new Quaternion { eulerAngles = new Vector3 (x, y, z) };

		/// <summary>
		/// The stub interpolates Euler angles, so 350 to 10 degrees turns the long way, unlike
		/// Unity, which takes the shortest rotation.
		/// </summary>
		public static Quaternion Slerp (Quaternion a, Quaternion b, float t) => new Quaternion { eulerAngles = Vector3.Lerp (a.eulerAngles, b.eulerAngles, t) };
	}

	public struct Color
	{
		public float r, g, b, a;
		public static Color grey => new Color { r = 0.5f, g = 0.5f, b = 0.5f, a = 1 };
	}

	public static class Mathf
	{
		public static float Clamp (float value, float min, float max) => Math.Clamp (value, min, max);

		public static int RoundToInt (float f) => (int) Math.Round (f);

		public static float Sign (float f) => f >= 0 ? 1 : -1;

		public static float Abs (float f) => Math.Abs (f);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random ();

		public static int Range (int min, int max) => random.Next (min, max);

		public static float Range (float min, float max) => min + (float) random.NextDouble () * (max - min);
	}
}
