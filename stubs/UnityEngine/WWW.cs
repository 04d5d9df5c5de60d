// Stand-in for Unity's WWW and WWWForm: real HTTP (HttpClient) in the background. The environment variable DOT_SERVER (e.g.
// http://127.0.0.1:5080) sends every request to that address, keeping the path and query; without it a request fails (no internet).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine {
	public class WWWForm {
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) {
			fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
		}

		public void AddField(string fieldName, int i) {
			AddField(fieldName, i.ToString());
		}
	}

	public class WWW {
		static readonly HttpClient client = new HttpClient();
		static readonly List<Task> running = new List<Task>();
		readonly Task task;

		public string text { get; private set; }
		public string error { get; private set; }	// null on success
		public bool isDone { get { return task.IsCompleted; } }

		public WWW(string url) : this(url, null) {
		}

		public WWW(string url, WWWForm form) {
			text = "";
			string server = Environment.GetEnvironmentVariable("DOT_SERVER");
			Uri uri;
			if (string.IsNullOrEmpty(server)) {
				error = "Cannot resolve destination host";
				task = Task.CompletedTask;
			} else if (!Uri.TryCreate(url, UriKind.Absolute, out uri)) {
				error = "<url> malformed";
				task = Task.CompletedTask;
			} else {
				string target = server.TrimEnd('/') + uri.PathAndQuery;
				task = Task.Run(() => Fetch(target, form));
				lock (running) running.Add(task);
			}
		}

		void Fetch(string target, WWWForm form) {
			try {
				HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, target);
				if (form != null) request.Content = new FormUrlEncodedContent(form.fields);
				using (HttpResponseMessage response = client.Send(request)) {
					text = Encoding.UTF8.GetString(response.Content.ReadAsByteArrayAsync().Result);
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			} catch (Exception e) {
				error = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
		}

		// for a driver or a test: waits until every request started so far has ended
		public static void WaitAll() {
			Task[] tasks;
			lock (running) {
				tasks = running.ToArray();
				running.Clear();
			}
			Task.WaitAll(tasks);
		}

		public static string EscapeURL(string s) {
			return WebUtility.UrlEncode(s);
		}
	}
}
