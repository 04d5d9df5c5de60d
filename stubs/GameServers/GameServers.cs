// Stand-in for the game's web servers (settings, stats and cloud-save servers): a small HTTP server on 127.0.0.1.
// By path: .../version.html, news.html, multiplayer_ver.html come from the files in DataDir; .../stats/send answers OK;
// .../saves/save keeps the posted save_data by account (gid) and answers {"date"}; .../saves/load answers {"date","save_data"}
// or {"error":"2"} when there is none. Usable in process (Start/Stop) or as a program: GameServers [port].
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Threading;
using System.Web;

public class GameServers {
	public int Port { get; private set; }
	public string Address { get { return "http://127.0.0.1:" + Port; } }
	public string DataDir = Path.Combine(AppContext.BaseDirectory, "data");
	public readonly List<string> Requests = new List<string>();	// "GET /path?query" of each request, in order
	public bool Echo;	// also write each request to the console

	readonly Dictionary<string, string[]> saves = new Dictionary<string, string[]>();	// account -> date, save_data
	HttpListener listener;

	// port 0 takes a free loopback port
	public void Start(int port = 0) {
		if (port == 0) {
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
		}
		Port = port;
		listener = new HttpListener();
		listener.Prefixes.Add(Address + "/");
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public void Stop() {
		listener.Close();
	}

	void Serve() {
		while (true) {
			HttpListenerContext context;
			try {
				context = listener.GetContext();
			} catch (Exception) {
				return;
			}
			try {
				Answer(context);
			} catch (Exception e) {
				Console.Error.WriteLine(e);
			}
		}
	}

	void Answer(HttpListenerContext context) {
		HttpListenerRequest request = context.Request;
		string line = request.HttpMethod + " " + request.RawUrl;
		lock (Requests) Requests.Add(line);
		if (Echo) Console.WriteLine(line);

		string path = request.RawUrl.Split('?')[0];
		NameValueCollection form = new NameValueCollection();
		if (request.HasEntityBody) {
			using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8)) form = HttpUtility.ParseQueryString(reader.ReadToEnd());
		}
		string gid = form["gid"] ?? "";
		int status = 200;
		string body;
		if (path.EndsWith("/stats/send")) {
			body = "OK";
		} else if (path.EndsWith("/saves/save")) {
			if (gid == "") {
				body = Json("error", "1");
			} else {
				string date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
				lock (saves) saves[gid] = new string[] { date, form["save_data"] ?? "" };
				body = Json("date", date);
			}
		} else if (path.EndsWith("/saves/load")) {
			string[] save;
			bool found;
			lock (saves) found = saves.TryGetValue(gid, out save);
			body = found ? Json("date", save[0], "save_data", save[1]) : Json("error", "2");
		} else {
			string file = Path.Combine(DataDir, Path.GetFileName(path));
			if (File.Exists(file)) {
				body = File.ReadAllText(file);
			} else {
				status = 404;
				body = "Not Found";
			}
		}

		byte[] bytes = Encoding.UTF8.GetBytes(body);
		context.Response.StatusCode = status;
		context.Response.ContentType = "text/html; charset=utf-8";
		context.Response.ContentLength64 = bytes.Length;
		context.Response.OutputStream.Write(bytes, 0, bytes.Length);
		context.Response.Close();
	}

	static string Json(params string[] pairs) {
		Dictionary<string, string> answer = new Dictionary<string, string>();
		for (int i = 0; i < pairs.Length; i += 2) answer[pairs[i]] = pairs[i + 1];
		return JsonSerializer.Serialize(answer, new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
	}

	// GameServers [port]: the port is the argument, else the one in DOT_SERVER, else 5080
	public static void Main(string[] args) {
		int port = 5080;
		string server = Environment.GetEnvironmentVariable("DOT_SERVER");
		if (args.Length > 0) port = int.Parse(args[0]);
		else if (!string.IsNullOrEmpty(server)) port = new Uri(server).Port;
		GameServers servers = new GameServers { Echo = true };
		servers.Start(port);
		Console.WriteLine("Game servers on " + servers.Address + " (data: " + servers.DataDir + "); Ctrl+C stops");
		Thread.Sleep(Timeout.Infinite);
	}
}
