// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement), which can't run here:
// objects, components, script messages, coroutines and the frame runner UnityEngine.Player that a host drives.
// No rendering and no audio: only the state that the game's scripts read and write.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }

		public static T Instantiate<T>(T original) where T : Object
		{
			// Only GameObjects can be copied: a component original throws InvalidCastException,
			// while Unity clones the component's object and returns the matching component.
			// Components are copied shallowly, and child objects are not copied.
			var source = (GameObject)(Object)original;
			var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			copy.SetActive(false);
			copy.transform.position = source.transform.position;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.rotation = source.transform.rotation;
			foreach (var c in source.components.Skip(1))
			{
				var clone = (Component)c.MemberwiseClone();
				if (clone is MonoBehaviour m)
				{
					m.awake = false;
					m.started = false;
				}
				copy.Attach(clone);
			}
			copy.SetActive(source.activeSelf);
			return (T)(Object)copy;
		}

		public static void Destroy(Object obj)
		{
			// Takes GameObjects only; Unity's Destroy can also remove a single component, which
			// throws here.
			Player.doomed.Add((GameObject)obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).kept = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return Player.objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
		}
	}

	public sealed class GameObject : Object
	{
		static readonly Type[] engineParts = { typeof(AudioSource), typeof(UI.Image), typeof(UI.Text), typeof(UI.Button), typeof(UI.RawImage),
			typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(Animator), typeof(UI.GridLayoutGroup), typeof(RectTransform) };
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		/// <summary>
		/// Any tag is accepted here, while Unity throws on a tag that its tag list does not define.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			// Every object gets a RectTransform, where Unity gives non-UI objects a plain
			// Transform.
			Attach(new RectTransform());
			Player.objects.Add(this);
		}

		public bool activeSelf { get; private set; }
		/// <summary>
		/// There are no parents here, so activeInHierarchy equals activeSelf and localPosition
		/// equals position.
		/// </summary>
		public bool activeInHierarchy => activeSelf;
		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public IEnumerable<Component> Components => components;

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public void SetActive(bool value)
		{
			if (value == activeSelf)
				return;
			activeSelf = value;
			foreach (var m in components.OfType<MonoBehaviour>().ToArray())
			{
				if (value)
					m.Wake();
				else
					m.Sleep();
			}
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (components.All(c => !r.type.IsInstanceOfType(c)))
					AddComponent(r.type);
			var component = (Component)Activator.CreateInstance(type);
			Attach(component);
			if (component is MonoBehaviour m && activeSelf)
				m.Wake();
			return component;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component GetComponent(Type type)
		{
			var found = components.FirstOrDefault(type.IsInstanceOfType);
			// A missing engine part is added and returned, while Unity's GetComponent gives null.
			if (found == null && engineParts.Contains(type))
				found = AddComponent(type);
			return found;
		}

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

		public static GameObject Find(string name)
		{
			return Player.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		bool on = true;

		public bool enabled
		{
			get => on;
			set
			{
				if (on == value)
					return;
				on = value;
				if (this is MonoBehaviour m && gameObject != null && gameObject.activeSelf)
				{
					if (value)
						m.Send("OnEnable");
					else
						m.Send("OnDisable");
				}
			}
		}

		public bool isActiveAndEnabled => enabled && gameObject.activeSelf;
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;

		public Vector3 localPosition { get => position; set => position = value; }

		public void Translate(Vector3 translation)
		{
			position = position + translation;
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			float r = angle * axis.z * (float)Math.PI / 180f, x = position.x - point.x, y = position.y - point.y;
			position = new Vector3(point.x + x * (float)Math.Cos(r) - y * (float)Math.Sin(r), point.y + x * (float)Math.Sin(r) + y * (float)Math.Cos(r), position.z);
			rotation = Quaternion.Euler(rotation.x, rotation.y, rotation.z + angle * axis.z);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition { get => position; set => position = new Vector3(value.x, value.y, position.z); }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		internal readonly Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}

	public class MonoBehaviour : Behaviour
	{
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		internal bool awake, started;

		internal static MethodInfo Message(Type type, string name)
		{
			if (!messages.TryGetValue((type, name), out var method))
				messages[(type, name)] = method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return method;
		}

		// Calls a Unity message by name, at any access level, printing what it throws as Unity's console would.
		public void Send(string message, params object[] args)
		{
			var method = Message(GetType(), message);
			if (method == null)
				return;
			try
			{
				method.Invoke(this, args);
			}
			catch (TargetInvocationException e)
			{
				Player.Report(GetType().Name, message, e.InnerException);
			}
		}

		internal void Wake()
		{
			if (!awake)
			{
				awake = true;
				Send("Awake");
			}
			if (enabled)
				Send("OnEnable");
		}

		internal void Sleep()
		{
			if (enabled && awake)
				Send("OnDisable");
			Player.routines.RemoveAll(r => r.owner == this);
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Player.Step(new Player.Routine { owner = this, body = routine });
		}

		public void StartCoroutine(string methodName)
		{
			StartCoroutine((IEnumerator)Message(GetType(), methodName).Invoke(this, null));
		}

		public void StopCoroutine(IEnumerator routine)
		{
			Player.routines.RemoveAll(r => r.body == routine);
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// The frame runner: what Unity's player loop does, driven by a host one frame at a time.
	public static class Player
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public double due;
			public int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		static double clock;
		static int frames;
		static string pending;

		// The host's scene builder: creates the objects of the named scene.
		public static Action<string> SceneBuilder;
		public static string scene { get; private set; }
		public static IEnumerable<GameObject> Objects => objects.ToArray();

		public static void LoadScene(string name)
		{
			pending = name;
		}

		public static void Load(string name)
		{
			pending = null;
			foreach (var o in objects.Where(o => !o.kept).ToArray())
			{
				o.SetActive(false);
				objects.Remove(o);
			}
			scene = name;
			SceneBuilder?.Invoke(name);
		}

		// Drops every object and all engine state, as a new start of the program would.
		public static void Reset()
		{
			objects.Clear();
			routines.Clear();
			doomed.Clear();
			pending = null;
			scene = null;
			clock = 0;
			Time.timeScale = 1;
			Input.Release();
			PlayerPrefs.Forget();
		}

		static IEnumerable<MonoBehaviour> Scripts()
		{
			return objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(m => m.enabled).ToArray();
		}

		public static void Frame()
		{
			frames++;
			// A fixed 1/60 second scaled by timeScale, not the measured frame time that Unity
			// uses.
			Time.deltaTime = Time.timeScale / 60f;
			clock += Time.deltaTime;
			foreach (var m in Scripts())
				if (!m.started && m.gameObject.activeSelf && m.enabled)
				{
					m.started = true;
					m.Send("Start");
				}
			foreach (var m in Scripts())
				if (m.gameObject.activeSelf && m.enabled)
					m.Send("Update");
			// Physics here is only gravity on non-kinematic bodies; no collisions are detected,
			// unlike Unity's 2D physics.
			foreach (var body in objects.Where(o => o.activeSelf).Select(o => o.components.OfType<Rigidbody2D>().FirstOrDefault()))
				if (body != null && !body.isKinematic)
				{
					body.velocity = body.velocity + new Vector2(0, -9.81f * body.gravityScale) * Time.deltaTime;
					body.transform.position = body.transform.position + (Vector3)(body.velocity * Time.deltaTime);
				}
			foreach (var r in routines.Where(r => r.frame < frames && clock >= r.due - 1e-6).ToArray())
				if (routines.Remove(r))
					Step(r);
			foreach (var o in doomed.ToArray())
			{
				o.SetActive(false);
				objects.Remove(o);
			}
			doomed.Clear();
			Input.EndFrame();
			if (pending != null)
				Load(pending);
		}

		internal static void Step(Routine r)
		{
			bool more;
			try
			{
				more = r.body.MoveNext();
			}
			catch (Exception e)
			{
				var type = r.body.GetType().Name;
				Report(r.owner.GetType().Name, type.Substring(1, Math.Max(type.IndexOf('>') - 1, 0)), e);
				more = false;
			}
			if (!more)
				return;
			r.frame = frames;
			r.due = r.body.Current is WaitForSeconds w ? clock + w.seconds : clock;
			routines.Add(r);
		}

		internal static void Report(string script, string method, Exception e)
		{
			Console.WriteLine("Exception in " + script + "." + method + ": " + e.Message);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; } = 1 / 60f;
		public static float timeScale { get; set; } = 1;
	}

	/// <summary>
	/// Only None and Escape exist here; Unity's KeyCode has every key.
	/// </summary>
	public enum KeyCode { None, Escape }

	// Touches and keys, set by the host; their edges last one frame.
	public static class Input
	{
		static bool held, down, up;
		static KeyCode key;
		public static Vector3 mousePosition { get; set; }

		public static void Press(bool pressed)
		{
			down = pressed && !held;
			up = !pressed && held;
			held = pressed;
		}

		public static void PressKey(KeyCode code)
		{
			key = code;
		}

		internal static void EndFrame()
		{
			down = up = false;
			key = KeyCode.None;
		}

		internal static void Release()
		{
			held = false;
			EndFrame();
		}

		public static bool GetMouseButton(int button) => button == 0 && held;
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetMouseButtonUp(int button) => button == 0 && up;
		public static bool GetKeyDown(KeyCode code) => code != KeyCode.None && key == code;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			Player.LoadScene(sceneName);
		}
	}
}
