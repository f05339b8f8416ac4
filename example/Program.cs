// The host: does Unity's part for the game's scripts, and no more. It builds each scene's objects (Scenes.cs),
// runs the frames at 60 a second and turns the commands read from standard input into touches, keys and
// button presses, echoing each command before its output.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
	public static void Main()
	{
		Start();
		string line;
		while ((line = Console.ReadLine()) != null && Do(line))
		{
		}
		PlayerPrefs.Save();
	}

	public static void Start()
	{
		Player.SceneBuilder = Scenes.Build;
		Player.Load("Splash");
		Run(1);
	}

	static void Run(float seconds)
	{
		for (int i = 0; i < (int)Math.Round(seconds * 60); i++)
			Player.Frame();
	}

	// One frame; a scene loaded in it also gets its first frame, as the player sees it only then.
	static void Frame()
	{
		int loads = Scenes.Loads;
		Player.Frame();
		if (Scenes.Loads != loads)
			Player.Frame();
	}

	static float F(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	static MonoBehaviour Script(string name)
	{
		return Player.Objects.SelectMany(o => o.Components).OfType<MonoBehaviour>().FirstOrDefault(m => m.GetType().Name == name)
			?? throw new ArgumentException("no " + name + " in this scene");
	}

	// Script, Script.field or Script.field[i]: a script's object, or a GameObject or component that it holds;
	// Script[i]: the i-th object carrying that script, in the order they were made; else a scene object's name.
	static object Ref(string text)
	{
		var parts = text.Split('.', '[', ']');
		var carriers = Player.Objects.Where(o => o.Components.Any(c => c.GetType().Name == parts[0]));
		if (parts.Length > 1 && int.TryParse(parts[1], out int n))
			return carriers.ElementAt(n);
		if (parts.Length == 1 && !carriers.Any())
			return GameObject.Find(text) ?? throw new ArgumentException("no " + text + " in this scene");
		var script = Script(parts[0]);
		if (parts.Length == 1)
			return script.gameObject;
		var value = script.GetType().GetField(parts[1]).GetValue(script);
		return parts.Length > 2 ? ((Array)value).GetValue(int.Parse(parts[2])) : value;
	}

	static GameObject Object(string text)
	{
		var value = Ref(text);
		return value as GameObject ?? ((Component)value).gameObject;
	}

	static void Touch(float x, float y, bool pressed)
	{
		Input.mousePosition = new Vector3(x, y, 0);
		Input.Press(pressed);
		Frame();
	}

	static object Argument(string text, Type type)
	{
		if (type == typeof(int))
			return int.Parse(text);
		if (type == typeof(string))
			return text;
		var value = Ref(text);
		return type == typeof(GameObject) || type.IsInstanceOfType(value) ? value : ((GameObject)value).GetComponent(type);
	}

	// The physics' part: each object's scripts are told of the other, as the two start or stop touching.
	static void Collide(GameObject first, GameObject second, string message)
	{
		foreach (var m in first.Components.OfType<MonoBehaviour>().ToArray())
			m.Send(message, new Collision2D { gameObject = second });
		foreach (var m in second.Components.OfType<MonoBehaviour>().ToArray())
			m.Send(message, new Collision2D { gameObject = first });
	}

	// Runs one command; false at quit.
	public static bool Do(string line)
	{
		Console.WriteLine("> " + line);
		var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (a.FirstOrDefault())
			{
				case "quit":
					return false;
				case "press":
					var names = a[1].Split('.');
					var script = Script(names[0]);
					var method = script.GetType().GetMethod(names[1]);
					var args = method.GetParameters().Select((p, i) => Argument(a[2 + i], p.ParameterType)).ToArray();
					script.Send(names[1], args);
					Frame();
					break;
				case "tap":
					Touch(F(a[1]), F(a[2]), true);
					Touch(F(a[1]), F(a[2]), false);
					break;
				case "drag":
					Touch(F(a[1]), F(a[2]), true);
					Run(F(a[5]));
					Touch(F(a[3]), F(a[4]), false);
					break;
				case "key":
					Input.PressKey(Enum.Parse<KeyCode>(a[1]));
					Frame();
					break;
				case "wait":
					Run(F(a[1]));
					break;
				case "set":
					var target = Object(a[1]);
					if (a[2] == "position")
						target.transform.position = new Vector3(F(a[3]), F(a[4]), a.Length > 5 ? F(a[5]) : target.transform.position.z);
					if (a[2] == "name")
						target.name = a[3];
					if (a[2] == "tag")
						target.tag = a[3];
					if (a[2] == "active")
						target.SetActive(bool.Parse(a[3]));
					break;
				case "collide":
					Collide(Object(a[1]), Object(a[2]), "OnCollisionEnter2D");
					break;
				case "leave":
					Collide(Object(a[1]), Object(a[2]), "OnCollisionExit2D");
					break;
				case "focus":
					foreach (var m in Player.Objects.SelectMany(o => o.Components).OfType<MonoBehaviour>().ToArray())
						m.Send("OnApplicationFocus", bool.Parse(a[1]));
					break;
				case "show":
					if (a.Length > 1)
					{
						var o = Object(a[1]);
						var body = o.Components.OfType<Rigidbody2D>().FirstOrDefault();
						Console.WriteLine(o.name + " tag " + o.tag + " active " + o.activeSelf + " position " + o.transform.position + " velocity " + (body?.velocity ?? Vector2.zero));
						break;
					}
					Console.WriteLine(Scenes.Name);
					foreach (var m in Player.Objects.Where(o => o.activeSelf).SelectMany(o => o.Components).OfType<MonoBehaviour>())
						foreach (var f in m.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
						{
							var texts = f.GetValue(m) as Text[] ?? new[] { f.GetValue(m) as Text };
							for (int i = 0; i < texts.Length; i++)
								if (texts[i] != null && texts[i].gameObject.activeSelf)
									Console.WriteLine(m.GetType().Name + "." + f.Name + (f.FieldType.IsArray ? "[" + i + "]" : "") + ": " + texts[i].text);
						}
					break;
				default:
					Console.WriteLine("commands: press, tap, drag, key, wait, set, collide, leave, focus, show, quit");
					break;
			}
		}
		catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException || e is NullReferenceException || e is InvalidCastException)
		{
			Console.WriteLine("? " + e.Message);
		}
		return true;
	}
}
