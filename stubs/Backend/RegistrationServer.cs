// Replacement of the app's push-registration server: a loopback HTTP server that answers
// register_gcm.php and unregister_gcm.php, keeps the registered tokens and prints each request.
// The app's fixed URL reaches it through HTTP_PROXY, so a request line may carry an absolute URL.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Backend
{
	public class RegistrationServer : IDisposable
	{
		readonly TcpListener listener;
		readonly Dictionary<string, string> tokens = new Dictionary<string, string> ();
		readonly List<string> requests = new List<string> ();

		/// <summary>Where each request is printed.</summary>
		public Action<string> Log = Console.WriteLine;

		/// <summary>Listens on the loopback port (0 picks a free one).</summary>
		public RegistrationServer (int port)
		{
			listener = new TcpListener (IPAddress.Loopback, port);
			listener.Start ();
			Port = ((IPEndPoint) listener.LocalEndpoint).Port;
			new Thread (Serve) { IsBackground = true, Name = "backend" }.Start ();
		}

		public int Port { get; }

		/// <summary>The registered tokens.</summary>
		public string [] Tokens {
			get { lock (tokens) return tokens.Keys.ToArray (); }
		}

		/// <summary>Every request target received (path and query), in order.</summary>
		public string [] Requests {
			get { lock (requests) return requests.ToArray (); }
		}

		void Serve ()
		{
			while (true) {
				TcpClient client;
				try {
					client = listener.AcceptTcpClient ();
				} catch (Exception) {
					return;
				}
				try {
					using (client)
						Handle (client.GetStream ());
				} catch (IOException) {
				}
			}
		}

		void Handle (NetworkStream stream)
		{
			stream.ReadTimeout = 5000;
			var reader = new StreamReader (stream, Encoding.ASCII);
			var parts = (reader.ReadLine () ?? "").Split (' ');
			while (!string.IsNullOrEmpty (reader.ReadLine ())) {
			}
			if (parts.Length < 2)
				return;
			var target = parts [1];
			if (Uri.TryCreate (target, UriKind.Absolute, out var uri))
				target = uri.PathAndQuery;
			lock (requests)
				requests.Add (target);
			var (status, body) = parts [0] == "GET" ? Answer (target) : ("405 Method Not Allowed", "GET only");
			Log (parts [0] + " " + target + " -> " + status + ": " + body);
			var bytes = Encoding.UTF8.GetBytes (body + "\n");
			var head = "HTTP/1.1 " + status + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n";
			stream.Write (Encoding.ASCII.GetBytes (head));
			stream.Write (bytes);
		}

		(string, string) Answer (string target)
		{
			int q = target.IndexOf ('?');
			var path = q < 0 ? target : target.Substring (0, q);
			var query = new Dictionary<string, string> ();
			if (q >= 0)
				foreach (var pair in target.Substring (q + 1).Split ('&', StringSplitOptions.RemoveEmptyEntries)) {
					int eq = pair.IndexOf ('=');
					query [Uri.UnescapeDataString (eq < 0 ? pair : pair.Substring (0, eq))] = eq < 0 ? "" : Uri.UnescapeDataString (pair.Substring (eq + 1));
				}
			query.TryGetValue ("t", out var token);
			var page = path.Substring (path.LastIndexOf ('/') + 1);
			if (page != "register_gcm.php" && page != "unregister_gcm.php")
				return ("404 Not Found", "no such page: " + path);
			if (string.IsNullOrEmpty (token))
				return ("400 Bad Request", "missing t");
			lock (tokens) {
				if (page == "register_gcm.php") {
					query.TryGetValue ("u", out var user);
					tokens [token] = user ?? "";
					return ("200 OK", "registered " + token + " for " + user + " (" + tokens.Count + " registered)");
				}
				if (!tokens.Remove (token))
					return ("404 Not Found", "not registered: " + token);
				return ("200 OK", "unregistered " + token + " (" + tokens.Count + " registered)");
			}
		}

		public void Dispose ()
		{
			listener.Stop ();
		}
	}

	static class Program
	{
		static void Main (string [] args)
		{
			var text = args.Length > 0 ? args [0] : Environment.GetEnvironmentVariable ("PORT");
			int port = string.IsNullOrEmpty (text) ? 8089 : int.Parse (text);
			using var server = new RegistrationServer (port);
			Console.WriteLine ("backend listening on http://127.0.0.1:" + server.Port + " (run the device with HTTP_PROXY=http://127.0.0.1:" + server.Port + ")");
			Thread.Sleep (Timeout.Infinite);
		}
	}
}
