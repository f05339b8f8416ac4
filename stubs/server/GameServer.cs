// Stand-in for the game's server and its ad server, which can't be had here: an HttpListener program on 127.0.0.1
// (port 5080 unless one is given) answering marketserver's and forAbout's calls, with its state in memory and
// the ad projects read from projects.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

public class GameServer
{
	static readonly byte[] blankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=");
	readonly HttpListener listener = new HttpListener();
	readonly JsonElement projects = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "projects.json"))).RootElement;
	readonly Dictionary<string, string> players = new Dictionary<string, string>();
	readonly Dictionary<string, string> coins = new Dictionary<string, string>();
	readonly Dictionary<string, SortedSet<string>> purchases = new Dictionary<string, SortedSet<string>>();
	readonly HashSet<string> advertisers = new HashSet<string>();

	public static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
		new GameServer(port);
		Console.WriteLine("Serving on http://127.0.0.1:" + port);
		Thread.Sleep(Timeout.Infinite);
	}

	public GameServer(int port)
	{
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public void Stop()
	{
		listener.Close();
	}

	void Serve()
	{
		while (true)
		{
			HttpListenerContext c;
			try
			{
				c = listener.GetContext();
			}
			catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException)
			{
				return;
			}
			try
			{
				Answer(c);
			}
			catch (Exception e) when (e is JsonException || e is KeyNotFoundException || e is InvalidOperationException)
			{
				Reply(c, 400, new { detail = e.Message });
			}
		}
	}

	static void Reply(HttpListenerContext c, int status, object body)
	{
		Send(c, status, "application/json", JsonSerializer.SerializeToUtf8Bytes(body));
	}

	static void Send(HttpListenerContext c, int status, string type, byte[] body)
	{
		c.Response.StatusCode = status;
		c.Response.ContentType = type;
		c.Response.OutputStream.Write(body);
		c.Response.Close();
	}

	// The token comes as Token "…" (SimpleJSON keeps the quotes) or Token …
	static string Token(HttpListenerContext c)
	{
		var header = c.Request.Headers["Authorization"] ?? "";
		return header.StartsWith("Token ") ? header.Substring(6).Trim('"') : "";
	}

	void Answer(HttpListenerContext c)
	{
		string path = c.Request.Url.AbsolutePath, token = Token(c);
		string body = new StreamReader(c.Request.InputStream).ReadToEnd();
		Console.WriteLine(c.Request.HttpMethod + " " + c.Request.Url.PathAndQuery + (body == "" ? "" : " " + body));
		if (path == "/api/v1/register/uuid/")
		{
			string uuid = JsonDocument.Parse(body).RootElement.GetProperty("uuid").GetString();
			if (!players.ContainsKey(uuid))
				players[uuid] = Guid.NewGuid().ToString("N");
			Reply(c, 200, new { token = players[uuid] });
		}
		else if (path == "/api/v1/auth/")
		{
			string advertiser = Guid.NewGuid().ToString("N");
			advertisers.Add(advertiser);
			Reply(c, 200, new { token = advertiser });
		}
		else if (path.StartsWith("/api/v1/ads/"))
		{
			if (!advertisers.Contains(token))
				Reply(c, 401, new { detail = "Invalid token." });
			else if (path == "/api/v1/ads/projects/")
				Reply(c, 200, new { results = projects.TryGetProperty(c.Request.QueryString["oc"] ?? "", out var found) ? found : JsonDocument.Parse("[]").RootElement });
			else if (projects.EnumerateObject().SelectMany(p => p.Value.EnumerateArray()).SelectMany(p => p.GetProperty("project_files").EnumerateArray())
				.Any(f => path == "/api/v1/ads/project-file/" + f.GetProperty("id") + "/"))
				Send(c, 200, "image/png", blankPng);
			else
				Reply(c, 404, new { detail = "Not found." });
		}
		else if (!players.ContainsValue(token))
			Reply(c, 401, new { detail = "Invalid token." });
		else if (path == "/api/v1/coins/add/")
		{
			coins[token] = JsonDocument.Parse(body).RootElement.GetProperty("coins").ToString();
			Reply(c, 200, new { coins = coins[token] });
		}
		else if (path == "/api/v1/item/list")
			Reply(c, 200, new { results = Enumerable.Range(6, 21).Select(n => new { code_name = "level" + n }) });
		else if (path == "/api/v1/item/buy/")
		{
			if (!purchases.ContainsKey(token))
				purchases[token] = new SortedSet<string>();
			foreach (var item in JsonDocument.Parse(body).RootElement.GetProperty("items").EnumerateArray())
				purchases[token].Add(item.GetProperty("code_name").GetString());
			Reply(c, 200, purchases[token].Select(n => new { code_name = n }));
		}
		else if (path == "/api/v1/purchase/list")
			Reply(c, 200, (purchases.TryGetValue(token, out var bought) ? bought : new SortedSet<string>()).Select(n => new { code_name = n }));
		else
			Reply(c, 404, new { detail = "Not found." });
	}
}
