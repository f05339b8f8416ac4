using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game through the host as a new install would, and plays it with the host's commands.
public static class Game
{
	static Dictionary<FieldInfo, object> initial;
	static GameServer server;
	static string serverAddress;

	static object Copy(object value) => value is Array a ? a.Clone() : value;

	// The game's static fields as a new process has them.
	static void Fresh()
	{
		var fields = typeof(MainScript).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			.Where(f => !f.IsLiteral && !f.IsInitOnly && !f.FieldType.IsGenericType);
		initial ??= fields.ToDictionary(f => f, f => Copy(f.GetValue(null)));
		foreach (var f in initial)
			f.Key.SetValue(null, Copy(f.Value));
	}

	// A new install: no saved data; with the server stand-in when asked, else every server call is refused.
	public static void Start(bool online = false)
	{
		Player.Reset();
		Environment.SetEnvironmentVariable("GAME_DATA", Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N")));
		Serve(online);
		Restart();
	}

	// With the server stand-in, or with every server call refused.
	public static void Serve(bool online)
	{
		if (online && server == null)
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			server = new GameServer(port);
			serverAddress = "http://127.0.0.1:" + port;
		}
		Environment.SetEnvironmentVariable("GAME_SERVER", online ? serverAddress : "http://127.0.0.1:9");
	}

	// The game closed (PlayerPrefs saved, as Unity does on quit) and started again.
	public static void Restart()
	{
		if (Player.scene != null)
			PlayerPrefs.Save();
		Player.Reset();
		Fresh();
		UnityEngine.Random.InitState(7);
		Host.Start();
	}

	// What the game printed while it did that.
	public static string Said(Action action)
	{
		var output = new StringWriter();
		var console = Console.Out;
		Console.SetOut(output);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	// Runs the commands and returns what they printed.
	public static string Do(params string[] commands)
	{
		return Said(() =>
		{
			foreach (var c in commands)
				Host.Do(c);
		});
	}

	// A touch on an object where it is now.
	public static void Tap(GameObject target)
	{
		var p = target.transform.position;
		Do(FormattableString.Invariant($"tap {p.x} {p.y}"));
	}

	public static T Get<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

	// A saved entry whose name and value are encrypted with Shifr's shared values; null when absent.
	public static string Saved(string name)
	{
		var key = Shifr.Encrypt(name);
		return PlayerPrefs.HasKey(key) ? Shifr.Decrypt(PlayerPrefs.GetString(key)) : null;
	}

	public static void Save(string name, string value)
	{
		PlayerPrefs.SetString(Shifr.Encrypt(name), Shifr.Encrypt(value));
	}

	// From the menu to a level's scene, ready to start.
	public static void Open(int level)
	{
		if (Scenes.Name != "Levels")
			Do(Scenes.Name == "Menu" ? "press Menu.PressStart" : "key Escape");
		Levels.isactive[level - 1] = true;
		Do("press Levels.PressLevel " + level);
		Assert.Equal("level" + level, Scenes.Name);
	}

	public static void Play(int level, params string[] commands)
	{
		Open(level);
		Do("press MainScript.PressStart");
		Do(commands);
	}
}
