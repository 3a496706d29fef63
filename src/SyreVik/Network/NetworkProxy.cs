/*
 * Posts form requests to the game server and routes each JSON reply back to its caller.
 * SendRequest records the callback under a key_command pair with a fresh GUID, posts the form,
 * starts a coroutine and shows the loading panel. WaitForRequest hands the reply to Deserialize,
 * or hands a transport failure to HandleError. A reply reaches a callback only when its guid
 * matches the latest stored request for that pair. Callbacks run through PanelLoading.Finish. The
 * request table is static and shared by every caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJson;
using SyreVik.UI;
using SyreVik.Framework;
using SyreVik.Util;

namespace SyreVik.Network {
	/// <summary>
	/// 检查Request请求的返回值是否需要等待先前message的返回值
	/// </summary>
	public class NetworkProxy {
	
		public static string SERVER_IP = "http://game-server.example";
		public static int SERVER_PORT = 8888;

		public delegate void ResponseCallback(JsonObject data, NetworkErrorInfo error);

		private class NetworkRequestData {
			public string Guid;
			public ResponseCallback CallBack;

			public NetworkRequestData(string guid, ResponseCallback callback) {
				this.Guid = guid;
				this.CallBack = callback;
			}
		}
		
		/// <summary>
		/// Holds only the newest request per key_command pair; entries are overwritten, not
		/// removed, so an older reply for the same pair fails the guid check.
		/// </summary>
		static Dictionary<string, NetworkRequestData> mRequestDatas = new Dictionary<string, NetworkRequestData>();

		public static string ServerURL {
			get { return string.Format("{0}:{1}", SERVER_IP, SERVER_PORT); }
		}

		public static void SendRequest(int key, string command, IDictionary data) {
			SendRequest(key, command, data, null);
		}

		public static void SendRequest(int key, string command, ResponseCallback callback) {
			SendRequest(key, command, null, callback);
		}

		public static void SendRequest(int key, 
		                               string command, 
		                               IDictionary data,
		                               ResponseCallback callback)
		{
			string logMessage = string.Format("SendRequest:key({0}) cmd({1})\n", key, command);
			if (data != null) {
				foreach(string paramKey in data.Keys) {
					logMessage += string.Format("[{0}] : {1}\n", paramKey, data[paramKey]);
				}
			}
			// Only requests with a callback are recorded, but the guid is always sent so the reply
			// can be matched against it.
			string guid = SaveCallback(key.ToString(), command, callback);
			logMessage = logMessage + "guid: " + guid;
			WelviraLog.LogWarning(logMessage);
			WWW www = PostRequest.CreateWWW(key.ToString(), command, guid, ServerURL, data);
			// WWW has to be driven by a coroutine, and this static class borrows GameManager's
			// MonoBehaviour to run it.
			GameManager.Instance.StartCoroutine(WaitForRequest(www, callback));
			PanelLoading.Begin();
		}

		static IEnumerator WaitForRequest(WWW www, ResponseCallback callback) {
			// Yielding a WWW resumes the coroutine once the download has finished or failed.
			yield return www;
			
			if (www.error == null) {
				WelviraLog.LogWarning("Receive: " + www.text);
				Deserialize(www, callback);
			} else {
				HandleError(NetworkErrorCode.ERR_WWW, www.error, callback);
			}
		}
		
		static void Deserialize(WWW www, ResponseCallback callback) {
			object oResult;
			// A body that is not valid JSON is reported as ERR_DESERIALIZE_JSON, with the raw text
			// as description.
			if (!SimpleJson.SimpleJson.TryDeserializeObject (www.text, out oResult)) {
				HandleError(NetworkErrorCode.ERR_DESERIALIZE_JSON, "Deserialize json string failed. error = " + www.text, callback);
				return;
			}
			JsonObject jsonResult = oResult as JsonObject;
			// A reply containing errorCode counts as a failure; apart from ERR_NEED_LOGIN, its log
			// field becomes the description.
			if (jsonResult.ContainsKey("errorCode")) {
				int errorCode = int.Parse(jsonResult["errorCode"].ToString());
				// ERR_NEED_LOGIN is reported with the whole reply.
				if (errorCode == (int)NetworkErrorCode.ERR_NEED_LOGIN) {
					HandleError(NetworkErrorCode.ERR_NEED_LOGIN, www.text, callback);
				} else {
					HandleError((NetworkErrorCode)errorCode, jsonResult["log"].ToString(), callback);
				}
			} else {
				string key = jsonResult["key"].ToString();
				string command = jsonResult["command"].ToString();
				string guid = jsonResult["guid"].ToString();
				// Rebuilds the same string SaveCallback used; for example, key 3 and command "cmd"
				// give "3_cmd".
				string requestKey= GetRequestKey(key, command);
				WelviraLog.LogWarning(jsonResult["log"]);
				NetworkRequestData requestData;
				if(mRequestDatas.TryGetValue(requestKey, out requestData))
				{
					// A mismatch means a newer request with the same key and command replaced this
					// one, so this reply is discarded.
					if(requestData.Guid.Equals(guid))
					{
						PanelLoading.Finish(
							delegate() {
								object data = null;
								// The data field is turned to text and parsed again; if it is
								// absent or fails to parse, the callback gets null data and no
								// error.
								if (jsonResult.ContainsKey("data") && SimpleJson.SimpleJson.TryDeserializeObject (jsonResult["data"].ToString(), out data)) {
									JsonObject ret = (JsonObject)data;
									requestData.CallBack(ret, null);
								} else {
									requestData.CallBack(null, null);
								}
							}
						);
					}
					else
					{
						WelviraLog.LogError("skip this response: guid = " + guid);
					}
				}
				else {
					// No callback was recorded for this pair, so only the loading panel is closed.
					PanelLoading.Finish();
				}
			}
		}
		
		static string SaveCallback(string key, string command, ResponseCallback callback) {

			System.Guid guid = System.Guid.NewGuid();
			if(callback != null)
			{
				string requestKey= GetRequestKey(key, command);
				// Reusing the entry replaces its guid and callback, keeping one pending callback
				// per key and command.
				if(mRequestDatas.ContainsKey(requestKey))
				{
					mRequestDatas[requestKey].Guid = guid.ToString();
					mRequestDatas[requestKey].CallBack = callback;
				}
				else {
					NetworkRequestData requestData = new NetworkRequestData(guid.ToString(), callback);
					mRequestDatas.Add(requestKey, requestData);
				}
			}
			return guid.ToString();
		}

		static string GetRequestKey(string key, string command) {
			return string.Format("{0}_{1}", key, command);
		}
		
		static void HandleError(NetworkErrorCode code, string errorStr, ResponseCallback callback) {
			// The callback is deferred until the panel finishes and is skipped when null; the log
			// line is written immediately.
			PanelLoading.Finish (
				delegate() {
					if (callback != null) {
						NetworkErrorInfo error = new NetworkErrorInfo();
						error.Code = code;
						error.Desc = errorStr;
						callback(null, error);
					}
				}
			);
			Debug.LogError("Network Error: " + code + ", " + errorStr);
		}
	}
}
