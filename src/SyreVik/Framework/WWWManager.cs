using System.Collections;
using SimpleJson;
using SyreVik.Network;
using UnityEngine;

namespace SyreVik.Framework
{
	/// <summary>
	/// Requests to the game's server: the request object is posted as JSON, in the form field
	/// "data", to NetworkProxy.ServerURL/command, and the JSON reply goes to the callback.
	/// </summary>
	public class WWWManager : GameFramework
	{
		public delegate void RequestCallback(WWWError inError, JsonObject inResult);

		public void Request(string inCommand, JsonObject inRequest, RequestCallback inCallback)
		{
			WWWForm theForm = new WWWForm();
			theForm.AddField("data", SimpleJson.SimpleJson.SerializeObject(inRequest));
			StartCoroutine(WaitForRequest(new WWW(NetworkProxy.ServerURL + "/" + inCommand, theForm), inCallback));
		}

		/// <summary>
		/// A failed transfer, a reply that is no JSON object or one with an errorCode gives a
		/// WWWError. Callers read the result without checking it, so it is never null: an empty
		/// object when there is no reply to hand on.
		/// </summary>
		private IEnumerator WaitForRequest(WWW inWWW, RequestCallback inCallback)
		{
			yield return inWWW;

			WWWError theError = null;
			object theReply = null;
			if (inWWW.error != null)
			{
				theError = new WWWError(WWWError.WWW_ERROR, inWWW.error);
			}
			else if (!SimpleJson.SimpleJson.TryDeserializeObject(inWWW.text, out theReply) || !(theReply is JsonObject))
			{
				theError = new WWWError(WWWError.WWW_ERROR, "not a JSON object: " + inWWW.text);
				theReply = null;
			}
			else if (((JsonObject)theReply).ContainsKey("errorCode"))
			{
				JsonObject theFailure = (JsonObject)theReply;
				theError = new WWWError(theFailure["errorCode"].ToString(), theFailure.ContainsKey("log") ? theFailure["log"].ToString() : string.Empty);
			}

			if (theError != null)
			{
				Debug.LogError("WWWManager: " + theError);
			}
			if (inCallback != null)
			{
				inCallback(theError, theReply != null ? (JsonObject)theReply : new JsonObject());
			}
		}
	}
}
