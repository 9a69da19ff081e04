// Stand-in for the game's high-score server: the three PHP pages that the game calls, kept in
// memory, on loopback. Start: dotnet run --project stubs/ScoreServer [http://127.0.0.1:5080]
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public static class ScoreServer {
	public static void Main(string[] args) {
		var address = args.Length > 0 ? args[0] : "http://127.0.0.1:5080";
		Start(address);
		Console.WriteLine("score server at " + address + "/testigrice/");
		Thread.Sleep(Timeout.Infinite);
	}

	/// <summary>Serves the pages at that address in the background.</summary>
	public static HttpListener Start(string address) {
		var rows = new List<(string name, int score, string fbid)>();
		var listener = new HttpListener();
		listener.Prefixes.Add(address.TrimEnd('/') + "/");
		listener.Start();
		Task.Run(async () => {
			while (listener.IsListening) Answer(await listener.GetContextAsync(), rows);
		});
		return listener;
	}

	static void Answer(HttpListenerContext context, List<(string name, int score, string fbid)> rows) {
		var q = context.Request.QueryString;
		var body = "";
		lock (rows) {
			switch (context.Request.Url.AbsolutePath) {
				case "/testigrice/addscore.php":
					if (int.TryParse(q["score"], out var score)) rows.Add((q["name"] ?? "", score, q["fbid"] ?? ""));
					else context.Response.StatusCode = 400;
					break;
				case "/testigrice/display.php":
					body = string.Join("|", rows.OrderByDescending(r => r.score).Take(5).Select(r => r.name + "|" + r.score));
					break;
				case "/testigrice/displaycustom.php":
					var ids = (q["fbids"] ?? "").Split(',');
					body = string.Join("|", rows.Where(r => ids.Contains(r.fbid)).GroupBy(r => r.fbid)
						.Select(g => (score: g.Max(r => r.score), fbid: g.Key)).OrderByDescending(r => r.score).Select(r => r.score + "|" + r.fbid));
					break;
				default:
					context.Response.StatusCode = 404;
					break;
			}
		}
		var bytes = Encoding.UTF8.GetBytes(body);
		context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		context.Response.Close();
	}
}
