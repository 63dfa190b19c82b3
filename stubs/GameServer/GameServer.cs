// Stand-in for the maker's game server (HTTP on 127.0.0.1). It answers the APIs the game sends:
//   POST body {"api": "<name>", "param": "<JSON text of the parameters>"}
//   getUserData {uniqueKey}                 -> {"userId": "N", "gentlemanStoneCount": "N"}
//   buyStone    {uniqueKey, purchaseToken}  -> one stone credited once per token, then the same answer as getUserData
//   any other api, or a body it cannot read -> 400 {"error": "..."}
// One record per uniqueKey: the user id it hands out (a counter) and the gentleman-stone count.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace GameServerStub
{
	public sealed class GameServer : IDisposable
	{
		private sealed class User
		{
			public string userId;
			public int stoneCount;
			public HashSet<string> creditedTokens = new HashSet<string>();
		}

		private readonly object gate = new object();
		private readonly Dictionary<string, User> users = new Dictionary<string, User>();
		private int lastUserId;
		private HttpListener listener;

		public int Port { get; private set; }

		/// <summary>http://127.0.0.1:PORT/ (the value of the game's GAME_SERVER_URL setting)</summary>
		public string Url
		{
			get { return "http://127.0.0.1:" + Port + "/"; }
		}

		/// <summary>A loopback port nobody listens on now.</summary>
		public static int FreePort()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			return port;
		}

		public void Start(int port)
		{
			Port = port;
			listener = new HttpListener();
			listener.Prefixes.Add(Url);
			listener.Start();
			HttpListener running = listener;
			Task.Run(() => Serve(running));
		}

		public void Stop()
		{
			if (listener == null)
			{
				return;
			}
			listener.Close();
			listener = null;
		}

		public void Dispose()
		{
			Stop();
		}

		private async Task Serve(HttpListener running)
		{
			while (running.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = await running.GetContextAsync();
				}
				catch (Exception)
				{
					return; // 停止した
				}
				try
				{
					Answer(context);
				}
				catch (Exception)
				{
					try { context.Response.Abort(); } catch (Exception) { }
				}
			}
		}

		private void Answer(HttpListenerContext context)
		{
			int status = 200;
			string body;
			try
			{
				if (context.Request.HttpMethod != "POST")
				{
					throw new ArgumentException("POST only");
				}
				string text;
				using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
				{
					text = reader.ReadToEnd();
				}
				using (JsonDocument request = JsonDocument.Parse(text))
				{
					string api = request.RootElement.GetProperty("api").GetString();
					string paramText = request.RootElement.GetProperty("param").GetString();
					using (JsonDocument param = JsonDocument.Parse(paramText))
					{
						body = Call(api, param.RootElement);
					}
				}
			}
			catch (Exception e)
			{
				status = 400;
				body = JsonSerializer.Serialize(new Dictionary<string, string> { { "error", e.Message } });
			}
			byte[] bytes = Encoding.UTF8.GetBytes(body);
			context.Response.StatusCode = status;
			context.Response.ContentType = "application/json; charset=utf-8";
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		private string Call(string api, JsonElement param)
		{
			if (api != "getUserData" && api != "buyStone")
			{
				throw new ArgumentException("unknown api: " + api);
			}
			lock (gate)
			{
				User user = Find(param.GetProperty("uniqueKey").GetString());
				if (api == "buyStone" && user.creditedTokens.Add(param.GetProperty("purchaseToken").GetString()))
				{
					user.stoneCount++;
				}
				return JsonSerializer.Serialize(new Dictionary<string, string>
				{
					{ "userId", user.userId },
					{ "gentlemanStoneCount", user.stoneCount.ToString() },
				});
			}
		}

		private User Find(string uniqueKey)
		{
			if (string.IsNullOrEmpty(uniqueKey))
			{
				throw new ArgumentException("no uniqueKey");
			}
			User user;
			if (!users.TryGetValue(uniqueKey, out user))
			{
				lastUserId++;
				user = new User { userId = lastUserId.ToString() };
				users.Add(uniqueKey, user);
			}
			return user;
		}
	}
}
