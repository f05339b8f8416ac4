// The host's scene table: builds each scene's objects as Unity does when it loads a scene file,
// with the Inspector values that the game's rules read. Scenes whose scripts are not in the code load empty.
using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// Scene name as a player would show it: Build sets it to the argument, then normalises the
	/// known kinds, so "LEVELS" becomes "Levels" and "Level07" becomes "level7".
	/// </summary>
	public static string Name;
	/// <summary>
	/// Goes up on every Build call, even for an unknown scene; the host compares it before and
	/// after a frame to tell whether a scene loaded in that frame.
	/// </summary>
	public static int Loads;

	public static void Build(string scene)
	{
		string n = scene.ToLowerInvariant();
		var game = typeof(MainScript).Assembly;
		var made = new System.Collections.Generic.List<GameObject>();
		// Makes one scene object, named after its first script, with an AudioSource and the given
		// scripts, their Inspector values filled. It starts inactive, so no Awake or OnEnable runs
		// until every object of the scene is made and filled.
		Func<Type[], GameObject> make = types =>
		{
			var go = new GameObject(types[0].Name);
			go.SetActive(false);
			go.AddComponent<AudioSource>();
			foreach (var t in types)
				Fill(go.AddComponent(t));
			made.Add(go);
			return go;
		};
		Func<Type, Component> add = t => make(new[] { t }).GetComponent(t);
		Name = scene;
		Loads++;
		if (n == "splash")
			make(new[] { typeof(Splash), typeof(marketserver), typeof(forAbout), typeof(Timer), typeof(addcoins) });
		else if (n == "menu" || n == "levels" || n == "result")
		{
			Name = char.ToUpper(n[0]) + n.Substring(1);
			var scripts = n == "menu" ? new[] { typeof(Menu), typeof(musinmenu) } : n == "levels"
				? new[] { typeof(Levels), typeof(musicbtnmenu), typeof(Music), typeof(infopanel) } : new[] { typeof(Result), typeof(forVideo) };
			foreach (var t in scripts.Append(typeof(Purchaser)))
				add(t);
		}
		else if (n.StartsWith("level") && int.TryParse(n.Substring(5), out int level))
		{
			Name = "level" + level;
			((MainScript)add(typeof(MainScript))).level = level;
			// Null when the game has no class for this level; then only MainScript and the two
			// music scripts are made, and Inspector is passed a null script.
			var rules = game.GetType("Level" + level);
			var script = rules == null ? null : add(rules);
			add(typeof(musicforbtn));
			add(typeof(scriptformusic));
			// Runs before activation, so every script's Awake and OnEnable already see the
			// adjusted values.
			Inspector(level, script, add);
		}
		else if (n.StartsWith("bonuslevel") && int.TryParse(n.Substring(10), out int bonus))
		{
			Name = "BonusLevel" + bonus;
			((mainscriptbonus)add(typeof(mainscriptbonus))).level = bonus;
			if (bonus == 14)
				add(typeof(bonuslevel14));
			if (bonus == 21)
				Launchers(((bonuslevel21)add(typeof(bonuslevel21))).cube);
			add(typeof(musicforbtn));
			add(typeof(scriptformusic));
		}
		// Activation, in creation order, wakes each listed object's scripts; their Start comes
		// with the next Player.Frame. Objects made by New or inside Inspector are not in this
		// list.
		foreach (var go in made)
			go.SetActive(true);
	}

	// A scene file's values: every public object field gets an object of its own, named after the field.
	// The play field's objects, those of a level's own scripts, have colliders; the frame's and the UI's don't.
	static void Fill(Component script)
	{
		// True for a level's own rules class, such as Level3 or bonuslevel21, but not for
		// MainScript or Levels, which have no digit after the prefix.
		bool field = Regex.IsMatch(script.GetType().Name, @"^(Level|bonuslevel)\d");
		foreach (var f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (f.FieldType == typeof(string) && f.GetValue(script) == null)
				f.SetValue(script, "");
			else if (f.FieldType.IsArray && f.GetValue(script) is Array items)
			{
				for (int i = 0; i < items.Length; i++)
					if (items.GetValue(i) == null)
						items.SetValue(New(f.Name, f.FieldType.GetElementType(), field), i);
			}
			else if (f.GetValue(script) == null)
				f.SetValue(script, New(f.Name, f.FieldType, field));
		}
	}

	/// <summary>
	/// Gives the Inspector value for a field of this type: a new object for GameObject or an engine
	/// component type, an empty string for text, and null for anything else, the game's own scripts
	/// included.
	/// </summary>
	static object New(string name, Type type, bool field)
	{
		if (type == typeof(string))
			return "";
		if (type != typeof(GameObject) && !(typeof(Component).IsAssignableFrom(type) && type.Assembly == typeof(GameObject).Assembly))
			return null;
		var go = new GameObject(name);
		// Only play-field GameObjects and Transforms get a BoxCollider2D; UI parts do not.
		if (field && (type == typeof(GameObject) || type == typeof(Transform)))
			go.AddComponent<BoxCollider2D>();
		// An existing component is reused: a Transform field gets the RectTransform that every
		// object is made with.
		return type == typeof(GameObject) ? go : go.GetComponent(type) ?? go.AddComponent(type);
	}

	// The launchers where levels 21's and BonusLevel21's code parks cubes 0 to 3 (left) and 4 to 7 (right).
	static void Launchers(GameObject[] cube)
	{
		Park(cube.Take(4).ToArray(), "cube", new Vector3(-5.02f, -7.82f, 5));
		Park(cube.Skip(4).ToArray(), "cube", new Vector3(5.02f, -7.82f, 5));
	}

	// Objects that wait, inactive, where the code parks them until it brings them in.
	static void Park(GameObject[] objects, string tag, Vector3 position)
	{
		foreach (var o in objects)
		{
			o.tag = tag;
			o.transform.position = position;
			// Deactivated last. These objects come from New, not from Build's list, so they stay
			// inactive after the scene is activated.
			o.SetActive(false);
		}
	}

	static void Inspector(int level, Component script, Func<Type, Component> add)
	{
		string[] shapes = { "cube", "hex", "circle", "tringle" };
		switch (level)
		{
			case 1:
				add(typeof(finish));
				add(typeof(colidereenter));
				break;
			case 3:
				foreach (var b in ((Level3)script).btn)
					b.gameObject.AddComponent<forlevel3>();
				break;
			case 4:
				for (int i = 0; i < 24; i++)
					((Level4)script).tagColor[i] = "c" + i / 2;
				break;
			case 7:
				add(typeof(circlelevel7));
				break;
			case 8:
				for (int i = 0; i < 15; i++)
					((Transform)typeof(Level8).GetField("cube" + i).GetValue(script)).name = "Pl" + i;
				break;
			case 9:
				foreach (var c in ((Level9)script).Cube)
					c.tag = "s1";
				break;
			case 11:
				add(typeof(finish22));
				((Level11)script).Planka.tag = "s1";
				break;
			case 12:
				for (int i = 0; i < 6; i++)
					((Level12)script).cube[i].name = (i + 1).ToString();
				break;
			case 16:
				add(typeof(circlelevel18));
				break;
			case 18:
				foreach (var c in ((Level18)script).go)
					c.AddComponent<cubefor18>();
				break;
			case 21:
				Launchers(((Level21)script).cube);
				break;
			case 24:
				((Level24)script).mainCube.AddComponent<cubefor24>();
				Park(((Level24)script).line, "s1", new Vector3(0, 9, 0));
				break;
			case 25:
				for (int i = 0; i < 20; i++)
				{
					((Level25)script).fig[i].name = i.ToString();
					((Level25)script).fig[i].tag = shapes[i % 4];
				}
				break;
			case 27:
				foreach (var c in ((Level27)script).go)
				{
					c.AddComponent<coliderfor27>();
					c.SetActive(false);
				}
				((Level27)script).left.transform.position = new Vector3(-3, 0, 0);
				((Level27)script).right.transform.position = new Vector3(3, 0, 0);
				new GameObject("floor").layer = 17;
				new GameObject("finish").layer = 16;
				break;
			case 28:
				((Level28)script).go.AddComponent<collider28>();
				((Level28)script).go.SetActive(false);
				new GameObject("floor");
				break;
			case 29:
				for (int i = 0; i < 8; i++)
				{
					((Level29)script).go[i].name = i.ToString();
					((Level29)script).go[i].tag = "cube";
					((Level29)script).go[i].transform.position = new Vector3(i < 4 ? -1.5f : -3, 1.5f * (i % 4) - 2, 0);
				}
				break;
		}
	}
}
