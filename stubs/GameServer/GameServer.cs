// Stands in for the game's server, which src/Assets/Scripts/Scripts/_Data/game_db_server.cs (and game_db.cs for the
// time of day) talk to: a small HTTP server on 127.0.0.1 that keeps players, scores, power-ups and skins, news and
// invites in memory and answers each <name>.php POST in the form the game reads. Plain text answers: "+" is done or
// nothing to give, "-0" a refused Facebook token, "-1" a session that is no longer valid (the account logged in
// again elsewhere), the login answers the session's hash ("*" before it for a new account). get_all, get_news,
// get_score and get_powerup answer JSON whose numbers are strings. Facebook is not asked: the token names the player,
// as the Facebook stand-in makes it ("token-<id>"; any other token is its own id), every player counts as everyone's
// friend for scores, and the friends to invite are those that the host tells it (facebook_friends).
// Run: dotnet run --project stubs/GameServer -- <port>; tests call GameServer.start(port) and dispose what it returns.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

public class GameServer : IDisposable
{
	class player
	{
		public string id, hash;
		public int costume;
		public Dictionary<string, string> items = new Dictionary<string, string>(); // power-up and skin codes
		public SortedDictionary<int, int> scores = new SortedDictionary<int, int>(); // level 1..30 -> best score
		public List<string> invites = new List<string>();
	}

	readonly HttpListener m_listener = new HttpListener();
	readonly Dictionary<string, player> m_players = new Dictionary<string, player>();
	readonly Dictionary<string, string[]> m_friends = new Dictionary<string, string[]>(); // Facebook id -> friends' ids
	// level -> event code (game_db.event_types) -> "id" or "winner,loser"
	readonly SortedDictionary<int, Dictionary<string, List<string>>> m_news = new SortedDictionary<int, Dictionary<string, List<string>>>();

	static void Main(string[] args)
	{
		if (args.Length != 1)
		{
			Console.WriteLine("usage: GameServer <port>");
			return;
		}
		using (start(int.Parse(args[0])))
		{
			Console.WriteLine("game server stand-in on http://127.0.0.1:" + args[0] + "/ (Ctrl+C ends it)");
			Thread.Sleep(Timeout.Infinite);
		}
	}

	// Listens on 127.0.0.1:port until disposed.
	public static GameServer start(int port)
	{
		GameServer server = new GameServer();
		server.m_listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		server.m_listener.Start();
		Task.Run(server.serve);
		return server;
	}

	public void Dispose()
	{
		m_listener.Close();
	}

	// One request at a time, so the data needs no lock.
	async Task serve()
	{
		while (true)
		{
			HttpListenerContext context;
			try
			{
				context = await m_listener.GetContextAsync();
			}
			catch (Exception)
			{
				return;
			}
			Dictionary<string, string> form = new Dictionary<string, string>();
			string body = new StreamReader(context.Request.InputStream).ReadToEnd();
			foreach (string pair in body.Split('&', StringSplitOptions.RemoveEmptyEntries))
			{
				int eq = pair.IndexOf('=');
				// a repeated field (the game adds its hash again on each retry): the last one counts
				form[WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq))] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
			}
			string text;
			try
			{
				text = answer(context.Request.Url.AbsolutePath.Trim('/'), form);
				context.Response.StatusCode = text == null ? 404 : 200;
			}
			catch (Exception e)
			{
				text = e.Message;
				context.Response.StatusCode = 400;
			}
			byte[] bytes = Encoding.UTF8.GetBytes(text ?? "not found");
			context.Response.ContentType = "text/plain; charset=utf-8";
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}

	string answer(string path, Dictionary<string, string> form)
	{
		string a = form.GetValueOrDefault("a", ""), f = form.GetValueOrDefault("f", "");
		if (path == "get_utc.php")
		{
			return DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString();
		}
		if (path == "login.php")
		{
			return login(a);
		}
		if (path == "get_invite.php") // the one request that sends the Facebook token instead of the hash
		{
			// the player's Facebook friends who don't play yet and were not invited before
			player invited_by = a == "" ? null : m_players.GetValueOrDefault(id_of(a));
			List<string> to_invite = invited_by == null ? null : m_friends.GetValueOrDefault(invited_by.id, new string[0]).Where(x => !m_players.ContainsKey(x) && !invited_by.invites.Contains(x)).ToList();
			return invited_by == null ? "-0" : to_invite.Count == 0 ? "+" : string.Join(",", to_invite);
		}
		player p = m_players.Values.FirstOrDefault(x => x.hash == a);
		if (p == null)
		{
			return path.EndsWith(".php") ? "-1" : null;
		}
		string level = form.GetValueOrDefault("l", "");
		switch (path)
		{
			case "get_player.php": // f: "costume", the only field the game keeps here
				return p.costume.ToString();
			case "put_player.php": // f: "costume=<skin>"
				foreach (KeyValuePair<string, string> field in pairs(f))
				{
					if (field.Key == "costume")
					{
						p.costume = int.Parse(field.Value);
					}
				}
				return "+";
			case "put_powerup.php": // f: "<code>=<count>,..." with the codes of constants.POWERUP_SERVER_CODES and SKIN_SERVER_CODES
				foreach (KeyValuePair<string, string> field in pairs(f))
				{
					p.items[field.Key] = field.Value;
				}
				return "+";
			case "put_score.php": // f: "<level 1..30>=<score>,..."
				foreach (KeyValuePair<string, string> field in pairs(f))
				{
					put_score(p, int.Parse(field.Key), int.Parse(field.Value));
				}
				return "+";
			case "put_invite.php": // f: "<facebook id>,..."
				foreach (string id in f.Split(',', StringSplitOptions.RemoveEmptyEntries))
				{
					if (!p.invites.Contains(id))
					{
						p.invites.Add(id);
					}
				}
				return "+";
			case "get_level.php": // l: level 1..30; "id,costume,score" per player with a score there, best first
				List<string> rows = scored(level).OrderByDescending(x => x.scores[int.Parse(level)]).Select(x => row(x, level)).ToList();
				return rows.Count == 0 ? "+" : string.Join(",", rows);
			case "get_beatme.php": // l: level 1..30; the player whose score there is the next above the caller's, else "+"
				int own = p.scores.GetValueOrDefault(int.Parse(level));
				player rival = scored(level).Where(x => x != p && x.scores[int.Parse(level)] > own).OrderBy(x => x.scores[int.Parse(level)]).FirstOrDefault();
				return rival == null ? "+" : row(rival, level);
			case "get_news.php": // {"<level>": {"<event code>": ["<id>" or "<winner>,<loser>", ...]}}
				return m_news.Count == 0 ? "+" : JsonSerializer.Serialize(m_news.ToDictionary(x => x.Key.ToString(), x => x.Value));
			case "get_all.php":
				// [["<costume>"], {"<code>": "<count>"}, {"<level>": "<score>"}]; the scores are left out when there are
				// none, since the game then takes the highest level from an empty list as world 0
				List<object> all = new List<object> { new[] { p.costume.ToString() }, p.items };
				if (p.scores.Count > 0)
				{
					all.Add(scores_of(p));
				}
				return JsonSerializer.Serialize(all);
			case "get_score.php": // not asked by the game: the scores as get_all gives them
				return JsonSerializer.Serialize(scores_of(p));
			case "get_powerup.php": // not asked by the game: the power-ups and skins as get_all gives them
				return JsonSerializer.Serialize(p.items);
		}
		return null;
	}

	// A new session for the token's player: the old hash stops working.
	// The friends that the real server asks Facebook for; the stand-in is told them (by a test, as it signs the player in).
	public void facebook_friends(string id, params string[] friend_ids)
	{
		m_friends[id] = friend_ids;
	}

	string login(string token)
	{
		if (token == "")
		{
			return "-0";
		}
		string id = id_of(token);
		bool is_new = !m_players.ContainsKey(id);
		if (is_new)
		{
			m_players[id] = new player { id = id };
		}
		m_players[id].hash = Guid.NewGuid().ToString("N");
		return (is_new ? "*" : "") + m_players[id].hash;
	}

	// Keeps the best score and tells the news: a level finished (12) or an old score beaten (13), and each player passed (1).
	void put_score(player p, int level, int score)
	{
		bool had = p.scores.TryGetValue(level, out int old);
		if (score <= 0 || (had && score <= old))
		{
			return;
		}
		p.scores[level] = score;
		add_news(level, had ? 13 : 12, p.id);
		foreach (player other in scored(level.ToString()))
		{
			int theirs = other.scores[level];
			if (other != p && theirs < score && (!had || theirs >= old))
			{
				add_news(level, 1, p.id + "," + other.id);
			}
		}
	}

	void add_news(int level, int code, string ids)
	{
		if (!m_news.ContainsKey(level))
		{
			m_news[level] = new Dictionary<string, List<string>>();
		}
		List<string> list = m_news[level].GetValueOrDefault(code.ToString()) ?? (m_news[level][code.ToString()] = new List<string>());
		if (!list.Contains(ids))
		{
			list.Add(ids);
		}
	}

	IEnumerable<player> scored(string level)
	{
		return m_players.Values.Where(x => x.scores.ContainsKey(int.Parse(level)));
	}

	static string row(player p, string level)
	{
		return p.id + "," + p.costume + "," + p.scores[int.Parse(level)];
	}

	static Dictionary<string, string> scores_of(player p)
	{
		return p.scores.ToDictionary(x => x.Key.ToString(), x => x.Value.ToString());
	}

	static string id_of(string token)
	{
		return token.StartsWith("token-") ? token.Substring(6) : token;
	}

	static IEnumerable<KeyValuePair<string, string>> pairs(string fields)
	{
		foreach (string field in fields.Split(',', StringSplitOptions.RemoveEmptyEntries))
		{
			int eq = field.IndexOf('=');
			if (eq > 0)
			{
				yield return new KeyValuePair<string, string>(field.Substring(0, eq), field.Substring(eq + 1));
			}
		}
	}
}
