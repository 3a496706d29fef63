// Part of the plain stand-in of the Unity engine for running the scripts without Unity: WWW and WWWForm over real HTTP (one static HttpClient, requests on a background task).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient s_Client = new HttpClient();

		volatile bool m_Done;
		Task m_Transfer;
		string m_Error;
		byte[] m_Bytes = new byte[0];

		public WWW(string url, WWWForm form)
		{
			HttpRequestMessage request;
			try
			{
				request = new HttpRequestMessage(HttpMethod.Post, url);
				request.Content = new FormUrlEncodedContent(form.m_Fields);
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

		public string error { get { return m_Done ? m_Error : null; } }
		public string text { get { return m_Done ? Encoding.UTF8.GetString(m_Bytes) : string.Empty; } }
		/// <summary>
		/// Frames here take no real time, so a coroutine waiting on a request holds its frame until
		/// the transfer ends (at most 10 s): the reply comes the frame after the request.
		/// </summary>
		internal bool keepWaiting { get { if (m_Transfer != null) m_Transfer.Wait(10000); return !m_Done; } }

		public static string EscapeURL(string s) { return s == null ? null : HttpUtility.UrlEncode(s, Encoding.UTF8); }
		public static string UnEscapeURL(string s) { return s == null ? null : HttpUtility.UrlDecode(s, Encoding.UTF8); }
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty)); }
	}
}
