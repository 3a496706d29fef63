// Stand-in of the game's server: keeps score records in memory and answers SaveScore and GetRanking over HTTP on loopback, in both the WWWManager and the NetworkProxy protocol.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Web;

namespace GameServer
{
	/// <summary>
	/// One saved score: a player's best time and hand count on a stage.
	/// </summary>
	public class ScoreRecord
	{
		public string Id { get; set; }
		public string FB { get; set; }
		public string Name { get; set; }
		public double Time { get; set; }
		public int HandCount { get; set; }
		public string Type { get; set; }

		public ScoreRecord Clone()
		{
			return (ScoreRecord)MemberwiseClone();
		}
	}

	/// <summary>
	/// The server. WWWManager posts to /&lt;command&gt; with a form field "data" holding the request
	/// as a JSON object and gets the result object back. NetworkProxy posts to / with the form fields
	/// key, command, guid and the request's fields as strings and gets
	/// {"key","command","guid","log","data":"&lt;result as a JSON string&gt;"} back. An unknown command
	/// gets {"errorCode":404,"log":"unknown command &lt;name&gt;"}.
	/// </summary>
	public class Server
	{
		public const string SaveScoreCommand = "RowBookHandler.SaveScore";
		public const string GetRankingCommand = "RowBookHandler.GetRanking";

		// Writes the JSON plainly (quotes as \", other characters as they are).
		private static readonly JsonSerializerOptions sJsonOptions = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		private readonly int mPort;
		private readonly object mLock = new object();
		private readonly List<ScoreRecord> mRecords = new List<ScoreRecord>();
		private HttpListener mListener;
		private Thread mThread;

		public Server(int port)
		{
			mPort = port;
		}

		public string Url
		{
			get { return string.Format(CultureInfo.InvariantCulture, "http://127.0.0.1:{0}/", mPort); }
		}

		/// <summary>
		/// A copy of the records kept, in the order they were first saved.
		/// </summary>
		public IReadOnlyList<ScoreRecord> Records
		{
			get
			{
				lock (mLock)
				{
					return mRecords.Select(r => r.Clone()).ToList().AsReadOnly();
				}
			}
		}

		/// <summary>
		/// Starts listening; requests are answered on a background thread.
		/// </summary>
		public void Start()
		{
			if (mListener != null)
			{
				return;
			}
			mListener = new HttpListener();
			mListener.Prefixes.Add(Url);
			mListener.Start();
			HttpListener listener = mListener;
			mThread = new Thread(() => Listen(listener));
			mThread.IsBackground = true;
			mThread.Name = "GameServer";
			mThread.Start();
		}

		public void Stop()
		{
			HttpListener listener = mListener;
			mListener = null;
			if (listener == null)
			{
				return;
			}
			try
			{
				listener.Stop();
				listener.Close();
			}
			catch (ObjectDisposedException)
			{
			}
			if (mThread != null && mThread != Thread.CurrentThread)
			{
				mThread.Join(2000);
			}
			mThread = null;
		}

		void Listen(HttpListener listener)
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
					break;
				}
				catch (ObjectDisposedException)
				{
					break;
				}
				catch (InvalidOperationException)
				{
					break;
				}
				ThreadPool.QueueUserWorkItem(_ => Answer(context));
			}
		}

		void Answer(HttpListenerContext context)
		{
			string body;
			try
			{
				body = Handle(context.Request);
			}
			catch (Exception e)
			{
				body = Error(500, "server error: " + e.Message).ToJsonString(sJsonOptions);
			}
			try
			{
				byte[] bytes = Encoding.UTF8.GetBytes(body);
				context.Response.StatusCode = 200;
				context.Response.ContentType = "application/json; charset=utf-8";
				context.Response.ContentLength64 = bytes.Length;
				context.Response.OutputStream.Write(bytes, 0, bytes.Length);
				context.Response.OutputStream.Close();
			}
			catch (Exception)
			{
				// The client went away.
			}
		}

		string Handle(HttpListenerRequest request)
		{
			NameValueCollection form = ReadForm(request);
			string path = Uri.UnescapeDataString(request.Url.AbsolutePath).Trim('/');

			if (path.Length > 0)
			{
				// WWWManager: the command is the path, the request is the JSON in "data".
				string command = path;
				if (!IsKnown(command))
				{
					return UnknownCommand(command).ToJsonString(sJsonOptions);
				}
				string dataText = form["data"];
				JsonObject data = string.IsNullOrEmpty(dataText) ? new JsonObject() : JsonNode.Parse(dataText).AsObject();
				string log;
				return Run(command, data, out log).ToJsonString(sJsonOptions);
			}
			else
			{
				// NetworkProxy: key, command and guid are echoed back; the other fields are the
				// request, all strings.
				string key = form["key"] ?? string.Empty;
				string command = form["command"] ?? string.Empty;
				string guid = form["guid"] ?? string.Empty;
				if (!IsKnown(command))
				{
					return UnknownCommand(command).ToJsonString(sJsonOptions);
				}
				JsonObject data = new JsonObject();
				foreach (string name in form.AllKeys)
				{
					if (name == null || name == "key" || name == "command" || name == "guid")
					{
						continue;
					}
					data[name] = form[name];
				}
				string log;
				JsonObject result = Run(command, data, out log);
				JsonObject answer = new JsonObject();
				answer["key"] = key;
				answer["command"] = command;
				answer["guid"] = guid;
				answer["log"] = log;
				answer["data"] = result.ToJsonString(sJsonOptions);
				return answer.ToJsonString(sJsonOptions);
			}
		}

		static bool IsKnown(string command)
		{
			return command == SaveScoreCommand || command == GetRankingCommand;
		}

		static JsonObject UnknownCommand(string command)
		{
			return Error(404, "unknown command " + command);
		}

		static JsonObject Error(int code, string log)
		{
			JsonObject error = new JsonObject();
			error["errorCode"] = code;
			error["log"] = log;
			return error;
		}

		JsonObject Run(string command, JsonObject data, out string log)
		{
			if (command == SaveScoreCommand)
			{
				return SaveScore(data, out log);
			}
			return GetRanking(data, out log);
		}

		/// <summary>
		/// Stores a new record (no _id, or one the server does not know) or updates the record of
		/// that _id, and answers {"_id"}.
		/// </summary>
		JsonObject SaveScore(JsonObject data, out string log)
		{
			string type = GetString(data, "Type");
			double time = double.Parse(GetString(data, "Time"), NumberStyles.Float, CultureInfo.InvariantCulture);
			int handCount;
			if (!TryGetInt(data, "HandCount", out handCount))
			{
				handCount = 0;
			}
			string id = GetString(data, "_id");
			string fb = GetString(data, "FB");
			string name = GetString(data, "Name") ?? string.Empty;

			lock (mLock)
			{
				ScoreRecord record = string.IsNullOrEmpty(id) ? null : mRecords.FirstOrDefault(r => r.Id == id);
				if (record == null)
				{
					record = new ScoreRecord();
					record.Id = Guid.NewGuid().ToString("N");
					mRecords.Add(record);
					log = "SaveScore: new record " + record.Id;
				}
				else
				{
					log = "SaveScore: updated record " + record.Id;
				}
				record.Name = name;
				if (fb != null)
				{
					record.FB = fb;
				}
				record.Time = time;
				record.HandCount = handCount;
				record.Type = type;

				JsonObject result = new JsonObject();
				result["_id"] = record.Id;
				return result;
			}
		}

		/// <summary>
		/// Answers {"Ranks":[...]}: the records of the stage by Time, fastest first.
		/// </summary>
		JsonObject GetRanking(JsonObject data, out string log)
		{
			string type = GetString(data, "Type");
			JsonArray ranks = new JsonArray();
			lock (mLock)
			{
				// OrderBy is stable, so equal times keep the order they were first saved in.
				foreach (ScoreRecord record in mRecords.Where(r => r.Type == type).OrderBy(r => r.Time))
				{
					JsonObject row = new JsonObject();
					row["_id"] = record.Id;
					row["Name"] = record.Name;
					row["FB"] = record.FB;
					row["Time"] = record.Time;
					row["HandCount"] = record.HandCount;
					ranks.Add(row);
				}
			}
			log = string.Format(CultureInfo.InvariantCulture, "GetRanking: {0} records of stage {1}", ranks.Count, type);
			JsonObject result = new JsonObject();
			result["Ranks"] = ranks;
			return result;
		}

		/// <summary>
		/// A field as text: a string as it is, a number or bool by its JSON text; null when absent
		/// or null.
		/// </summary>
		static string GetString(JsonObject data, string name)
		{
			JsonNode node;
			if (!data.TryGetPropertyValue(name, out node) || node == null)
			{
				return null;
			}
			JsonValue value = node as JsonValue;
			if (value != null)
			{
				string text;
				if (value.TryGetValue(out text))
				{
					return text;
				}
			}
			return node.ToJsonString(sJsonOptions);
		}

		static bool TryGetInt(JsonObject data, string name, out int result)
		{
			double number;
			if (double.TryParse(GetString(data, name), NumberStyles.Float, CultureInfo.InvariantCulture, out number) && number >= int.MinValue && number <= int.MaxValue)
			{
				result = (int)number;
				return true;
			}
			result = 0;
			return false;
		}

		/// <summary>
		/// The fields of the urlencoded form body.
		/// </summary>
		static NameValueCollection ReadForm(HttpListenerRequest request)
		{
			using (StreamReader reader = new StreamReader(request.InputStream, request.ContentEncoding ?? Encoding.UTF8))
			{
				return HttpUtility.ParseQueryString(reader.ReadToEnd(), Encoding.UTF8);
			}
		}
	}
}
