// Part of the plain stand-in of the Unity engine for running the scripts without Unity: WWW and WWWForm over real HTTP (one static HttpClient, requests on a background task).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient();

		readonly string m_Url;
		volatile bool m_Done;
		Task m_Transfer;
		string m_Error;
		byte[] m_Bytes = new byte[0];
		Dictionary<string, string> m_ResponseHeaders = new Dictionary<string, string>();

		public WWW(string url) : this(url, null, null, null) { }
		public WWW(string url, WWWForm form) : this(url, form == null ? null : form.data, form == null ? null : form.headers, form) { }
		public WWW(string url, byte[] postData) : this(url, postData, null, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData, headers, null) { }

		WWW(string url, byte[] postData, Dictionary<string, string> headers, WWWForm form)
		{
			m_Url = url;
			HttpRequestMessage request;
			try
			{
				request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
				if (form != null) request.Content = new FormUrlEncodedContent(form.m_Fields);
				else if (postData != null)
				{
					request.Content = new ByteArrayContent(postData);
					request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
				}
				if (headers != null)
					foreach (var h in headers)
						if (!h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) request.Headers.TryAddWithoutValidation(h.Key, h.Value);
			}
			catch (Exception e)
			{
				m_Error = e.Message;
				m_Done = true;
				return;
			}
			m_Transfer = Task.Run(() => Send(request));
		}

		async Task Send(HttpRequestMessage request)
		{
			try
			{
				using (HttpResponseMessage response = await s_Client.SendAsync(request).ConfigureAwait(false))
				{
					byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
					foreach (var h in response.Headers) headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					foreach (var h in response.Content.Headers) headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					headers["STATUS"] = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
					m_ResponseHeaders = headers;
					m_Bytes = body;
					if ((int)response.StatusCode >= 400) m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				m_Error = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
			finally
			{
				request.Dispose();
				m_Done = true;
			}
		}

		public string url { get { return m_Url; } }
		public bool isDone { get { return m_Done; } }
		public float progress { get { return m_Done ? 1f : 0f; } }
		public float uploadProgress { get { return m_Done ? 1f : 0f; } }
		public string error { get { return m_Done ? m_Error : null; } }
		public byte[] bytes { get { return m_Done ? m_Bytes : new byte[0]; } }
		public int bytesDownloaded { get { return bytes.Length; } }
		public string text { get { return m_Done ? Encoding.UTF8.GetString(m_Bytes) : string.Empty; } }
		public Dictionary<string, string> responseHeaders { get { return m_Done ? m_ResponseHeaders : new Dictionary<string, string>(); } }
		/// <summary>
		/// Frames here take no real time, so a coroutine waiting on a request holds its frame until
		/// the transfer ends (at most 10 s): the reply comes the frame after the request.
		/// </summary>
		public override bool keepWaiting { get { if (m_Transfer != null) m_Transfer.Wait(10000); return !m_Done; } }
		public void Dispose() { }

		public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }
		public static string EscapeURL(string s, Encoding e) { return s == null ? null : HttpUtility.UrlEncode(s, e); }
		public static string UnEscapeURL(string s) { return UnEscapeURL(s, Encoding.UTF8); }
		public static string UnEscapeURL(string s, Encoding e) { return s == null ? null : HttpUtility.UrlDecode(s, e); }
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty)); }
		public void AddField(string fieldName, string value, Encoding e) { AddField(fieldName, value); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString(System.Globalization.CultureInfo.InvariantCulture)); }

		public Dictionary<string, string> headers
		{
			get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
		}

		public byte[] data
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				foreach (var f in m_Fields)
				{
					if (sb.Length > 0) sb.Append('&');
					sb.Append(WWW.EscapeURL(f.Key)).Append('=').Append(WWW.EscapeURL(f.Value));
				}
				return Encoding.UTF8.GetBytes(sb.ToString());
			}
		}
	}
}
