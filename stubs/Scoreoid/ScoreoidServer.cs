// Stand-in for the Scoreoid leaderboard service: an HTTP server on a free loopback port that keeps
// its players in memory, or in a text file when it is given one, and answers the five calls the
// game makes in XML. It registers the two address prefixes that LeaderBoards names with
// WebRequest.RegisterPrefix, so that the game's HTTPS requests reach this server over http on
// loopback with the same path and body.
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
using System.Xml.Linq;

namespace Scoreoid
{
	public sealed class ScoreoidServer : IDisposable
	{
		private sealed class Player
		{
			public int score;
			public readonly List<int> scores = new List<int>();
		}

		private sealed class Redirect : IWebRequestCreate
		{
			public WebRequest Create(Uri uri)
			{
				return WebRequest.CreateHttp("http://127.0.0.1:" + current.Port + uri.PathAndQuery);
			}
		}

		private static readonly object registerLock = new object();
		private static volatile ScoreoidServer current;
		private readonly Dictionary<string, Player> players = new Dictionary<string, Player>();
		private readonly HttpListener listener = new HttpListener();
		private readonly string file;

		public int Port { get; private set; }

		/// <summary>Starts serving; from now on the game's Scoreoid requests come to this server. Given a file, it
		/// reads its players from it, if it is there, and writes them to it after each change: a line a player,
		/// with the name, the incremented score and the posted scores, separated by tabs.</summary>
		public ScoreoidServer(string file = null)
		{
			this.file = file;
			if (file != null && File.Exists(file))
				foreach (string line in File.ReadAllLines(file))
				{
					string[] fields = line.Split('\t');
					Player player = new Player { score = int.Parse(fields[1]) };
					for (int i = 2; i < fields.Length; i++)
						player.scores.Add(int.Parse(fields[i]));
					players[fields[0]] = player;
				}
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			Port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
			listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
			lock (registerLock)
			{
				if (current == null)
				{
					WebRequest.RegisterPrefix("https://api.scoreoid.com/", new Redirect());
					WebRequest.RegisterPrefix("https://www.scoreoid.com/", new Redirect());
				}
				current = this;
			}
		}

		private void Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (HttpListenerException)
				{
					return;
				}
				catch (ObjectDisposedException)
				{
					return;
				}
				string body = new StreamReader(context.Request.InputStream).ReadToEnd();
				XElement answer = Answer(context.Request.Url.AbsolutePath, HttpUtility.ParseQueryString(body));
				byte[] bytes = Encoding.UTF8.GetBytes(answer == null ? "" : "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + answer);
				context.Response.StatusCode = answer == null ? 404 : 200;
				context.Response.ContentType = "text/xml";
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.Close();
			}
		}

		private XElement Answer(string path, NameValueCollection form)
		{
			string name = form["username"];
			lock (players)
			{
				Player player;
				players.TryGetValue(name ?? "", out player);
				switch (path)
				{
					case "/v1/createPlayer":
						if (player != null)
							return new XElement("error", "A player with that username already exists");
						players[name] = new Player();
						Save();
						return new XElement("success", "The player has been created");
					case "/v1/getPlayer":
						if (player == null)
							return new XElement("error", "Player not found");
						return new XElement("players", new XElement("player",
							new XAttribute("username", name),
							new XAttribute("score", player.score),
							new XAttribute("best_score", player.scores.Count == 0 ? 0 : player.scores.Max())));
					case "/api/createScore":
						if (player == null)
							return new XElement("error", "Player not found");
						player.scores.Add(int.Parse(form["score"]));
						Save();
						return new XElement("success", "The score has been saved");
					case "/v1/incrementScore":
						if (player == null)
							return new XElement("error", "Player not found");
						player.score += int.Parse(form["score"]);
						Save();
						return new XElement("success", "The score has been updated");
					case "/v1/getGameTop":
						if (form["field"] != "best_score")
							return new XElement("error", "Unknown field");
						List<int> best = players.Values.Where(p => p.scores.Count > 0).Select(p => p.scores.Max()).ToList();
						if (best.Count == 0)
							return new XElement("scores");
						return new XElement("best_score", best.Max());
				}
			}
			return null;
		}

		private void Save()
		{
			if (file != null)
				File.WriteAllLines(file, players.Select(p => p.Key + "\t" + p.Value.score + string.Concat(p.Value.scores.Select(score => "\t" + score))));
		}

		public void Dispose()
		{
			listener.Close();
		}
	}
}
