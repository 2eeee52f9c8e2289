// Stand-in for the game's ranking server: ranking/send stores scores, ranking/get answers the ranking, kept in memory.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// Serves http://127.0.0.1:&lt;free port&gt;/ in the background until disposed. Both requests are
/// form posts (application/x-www-form-urlencoded) as RankingController makes them:
/// - ranking/send (user_key, user_name, score, ...): the user key keeps its name (an empty name
///   means the one it has); a name held by another key is refused with "User name error".
///   Answers {"status":true,"userName":name}.
/// - ranking/get (user_key, ranking_term 0 total / 1 daily (today) / 2 weekly (since Monday),
///   order "DESC" (highest first) or "ASC", limit): each user's best score of the term, ranked.
///   Answers {"status":true,"rankingData":{"rankingData":{"1":{"userName","score"},...}} plus
///   userRanking, userName and userScore of the asking user when it has a score in the term.
/// </summary>
public sealed class RankingServer : IDisposable
{
	private sealed class Entry
	{
		public string UserKey;
		public int Score;
		public DateTime Time;
	}

	private readonly HttpListener listener = new HttpListener();
	private readonly List<Entry> scores = new List<Entry>();
	private readonly Dictionary<string, string> names = new Dictionary<string, string>();	// user key -> name

	public string Url { get; private set; }

	public RankingServer()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Url = "http://127.0.0.1:" + port + "/";
		listener.Prefixes.Add(Url);
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public void Dispose()
	{
		listener.Close();
	}

	private void Serve()
	{
		while (true)
		{
			HttpListenerContext context;
			try
			{
				context = listener.GetContext();
			}
			catch (Exception)
			{
				return;	// stopped
			}
			try
			{
				Answer(context);
			}
			catch (Exception e)
			{
				Console.WriteLine("[ranking] " + e.Message);
				context.Response.Abort();
			}
		}
	}

	private void Answer(HttpListenerContext context)
	{
		string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
		NameValueCollection form = HttpUtility.ParseQueryString(body);
		string path = context.Request.Url.AbsolutePath.Trim('/');
		JObject reply = path == "ranking/send" ? Send(form) : path == "ranking/get" ? Get(form) : null;
		byte[] bytes = Encoding.UTF8.GetBytes(reply == null ? "{\"status\":false,\"message\":\"Not found\"}" : reply.ToString(Formatting.None));
		context.Response.StatusCode = reply == null ? 404 : 200;
		context.Response.ContentType = "application/json";
		context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		context.Response.Close();
	}

	private JObject Send(NameValueCollection form)
	{
		string key = form["user_key"] ?? string.Empty;
		string name = form["user_name"] ?? string.Empty;
		int score;
		int.TryParse(form["score"], out score);
		if (name.Length == 0 && names.ContainsKey(key))
			name = names[key];
		if (name.Length == 0 || names.Any(p => p.Value == name && p.Key != key))
			return new JObject { { "status", false }, { "message", "User name error" } };

		names[key] = name;
		scores.Add(new Entry { UserKey = key, Score = score, Time = DateTime.Now });
		return new JObject { { "status", true }, { "userName", name } };
	}

	private JObject Get(NameValueCollection form)
	{
		string key = form["user_key"] ?? string.Empty;
		int term, limit;
		int.TryParse(form["ranking_term"], out term);
		if (!int.TryParse(form["limit"], out limit))
			limit = int.MaxValue;
		bool ascending = "ASC".Equals(form["order"], StringComparison.OrdinalIgnoreCase);

		DateTime today = DateTime.Now.Date;
		DateTime since = term == 1 ? today : term == 2 ? today.AddDays(-(((int)today.DayOfWeek + 6) % 7)) : DateTime.MinValue;
		var best = scores.Where(e => e.Time >= since).GroupBy(e => e.UserKey)
			.Select(g => new { Key = g.Key, Score = ascending ? g.Min(e => e.Score) : g.Max(e => e.Score) });
		var ranked = (ascending ? best.OrderBy(b => b.Score) : best.OrderByDescending(b => b.Score)).ToList();

		JObject rows = new JObject();
		for (int i = 0; i < ranked.Count && i < limit; i++)
			rows[(i + 1).ToString()] = new JObject { { "userName", names[ranked[i].Key] }, { "score", ranked[i].Score } };
		JObject data = new JObject { { "rankingData", rows } };
		int own = ranked.FindIndex(b => b.Key == key);
		if (own >= 0)
		{
			data["userRanking"] = own + 1;
			data["userName"] = names[key];
			data["userScore"] = ranked[own].Score;
		}
		return new JObject { { "status", true }, { "rankingData", data } };
	}
}
