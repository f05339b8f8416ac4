// Stand-in for Unity's platform services (UnityEngine.Application, Screen, Resources, PlayerPrefs, WWW, WWWForm).
// PlayerPrefs live in a file under GAME_DATA; WWW sends its request with HttpClient, to GAME_SERVER when that is set.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public enum RuntimePlatform { Android, IPhonePlayer, OSXPlayer }

	public static class Application
	{
		/// <summary>
		/// Fixed at Android here; Unity gives the platform the game actually runs on.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static int targetFrameRate { get; set; }
		public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

		public static string persistentDataPath
		{
			get
			{
				// Unity picks a folder per app and platform; here it is GAME_DATA, or data under
				// the working directory, created on each read if missing.
				var path = Path.GetFullPath(Environment.GetEnvironmentVariable("GAME_DATA") ?? "data");
				Directory.CreateDirectory(path);
				return path;
			}
		}

		// The phone's browser is not here.
		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL: " + url);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1080 here; Unity gives the current screen width in pixels.
		/// </summary>
		public static int width => 1080;
	}

	public static class Resources
	{
		/// <summary>
		/// Frees nothing and returns nothing here; Unity unloads unreferenced assets and returns an
		/// operation to wait on.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;
		static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

		static Dictionary<string, object> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, object>();
					if (System.IO.File.Exists(File))
						foreach (var p in JsonDocument.Parse(System.IO.File.ReadAllText(File)).RootElement.EnumerateObject())
							values[p.Name] = p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetInt32() : p.Value.GetString();
				}
				return values;
			}
		}

		internal static void Forget()
		{
			values = null;
		}

		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static string GetString(string key) => Values.TryGetValue(key, out var v) && v is string s ? s : "";
		public static int GetInt(string key) => Values.TryGetValue(key, out var v) && v is int i ? i : 0;
		public static void SetString(string key, string value) { Values[key] = value; }
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void DeleteAll() { Values.Clear(); }

		public static void Save()
		{
			System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Values));
		}
	}

	public class WWWForm
	{
		readonly List<string> fields = new List<string>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value));
		}

		public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields));
	}

	// Finished before the constructor returns: frames here run faster than real time.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public byte[] bytes = new byte[0];
		public string error;
		public bool isDone => true;
		public string text => Encoding.UTF8.GetString(bytes);
		public Texture2D texture => new Texture2D(bytes);

		public WWW(string url) : this(url, null, null) { }

		public WWW(string url, byte[] postData) : this(url, postData, null) { }

		public WWW(string url, WWWForm form) : this(url, form.data, new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				if (!url.StartsWith("http://") && !url.StartsWith("https://"))
				{
					bytes = System.IO.File.ReadAllBytes(url);
					return;
				}
				var server = Environment.GetEnvironmentVariable("GAME_SERVER");
				if (!string.IsNullOrEmpty(server))
					url = server.TrimEnd('/') + new Uri(url).PathAndQuery;
				var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
				if (postData != null)
					request.Content = new ByteArrayContent(postData);
				foreach (var h in headers ?? new Dictionary<string, string>())
				{
					if (h.Key != "Content-Type")
						request.Headers.TryAddWithoutValidation(h.Key, h.Value);
					else if (request.Content != null)
						request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(h.Value);
				}
				var response = client.Send(request);
				bytes = response.Content.ReadAsByteArrayAsync().Result;
				if (!response.IsSuccessStatusCode)
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}
	}
}
