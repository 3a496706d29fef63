// Stand-in for the Facebook SDK (sign-in and Graph API): not rebuilt; it answers from a test user that only a test's own call sets, and is logged out otherwise.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum HttpMethod
{
	GET,
	POST
}

public delegate void FacebookDelegate(FBResult result);

/// <summary>
/// The answer to a login or a Graph API call: Error is set when it failed, else Text (and Texture
/// for a picture) holds the answer.
/// </summary>
public class FBResult
{
	public string Error { get; private set; }
	public string Text { get; private set; }
	public Texture2D Texture { get; private set; }

	public FBResult(string text, string error = null, Texture2D texture = null)
	{
		Text = text ?? string.Empty;
		Error = error;
		Texture = texture;
	}
}

public static class FB
{
	/// <summary>
	/// The account that the device would sign in with (not part of the SDK; set only by a test's
	/// own call).
	/// </summary>
	public class User
	{
		public string Id;
		public string Name;
		public Texture2D Picture;
	}

	private static User sTestUser;
	private static bool sLoggedIn;

	/// <summary>
	/// The account that Login signs in with; null (the default) means none, so Login is
	/// cancelled. Setting it closes any open session.
	/// </summary>
	public static User TestUser
	{
		get { return sTestUser; }
		set { SetTestUser(value, false); }
	}

	/// <summary>
	/// Sets the test account; loggedIn true opens its session at once, as a login kept from an
	/// earlier run.
	/// </summary>
	public static void SetTestUser(User user, bool loggedIn)
	{
		sTestUser = user;
		sLoggedIn = loggedIn && user != null;
	}

	public static bool IsLoggedIn
	{
		get { return sLoggedIn && sTestUser != null; }
	}

	/// <summary>
	/// The logged-in user's id; empty when not logged in.
	/// </summary>
	public static string UserId
	{
		get { return IsLoggedIn ? (sTestUser.Id ?? string.Empty) : string.Empty; }
	}

	public static void Init(Action onInitComplete)
	{
		Debug.Log("FB.Init");
		if (onInitComplete != null)
		{
			onInitComplete();
		}
	}

	public static void Login(string scope, FacebookDelegate callback)
	{
		Debug.Log("FB.Login(" + scope + ")");
		FBResult result;
		if (sTestUser != null)
		{
			sLoggedIn = true;
			result = new FBResult(SimpleJson.SimpleJson.SerializeObject(new Dictionary<string, object> { { "user_id", sTestUser.Id } }));
		}
		else
		{
			result = new FBResult(string.Empty, "login cancelled");
		}
		if (callback != null)
		{
			callback(result);
		}
	}

	/// <summary>
	/// Graph API call answered from the test user: "/me" (id and name), "/me/picture" (Texture),
	/// "/me/Scores" POST (score saved). Anything else, or not logged in, answers an Error.
	/// </summary>
	public static void API(string query, HttpMethod method, FacebookDelegate callback, Dictionary<string, string> formData = null)
	{
		string fields = string.Empty;
		if (formData != null)
		{
			foreach (KeyValuePair<string, string> pair in formData)
			{
				fields += string.Format(" {0}={1}", pair.Key, pair.Value);
			}
		}
		Debug.Log(string.Format("FB.API({0} {1}){2}", method, query, fields));

		FBResult result;
		string path = (query ?? string.Empty).Split('?')[0].TrimEnd('/').ToLowerInvariant();
		if (!IsLoggedIn)
		{
			result = new FBResult(string.Empty, "not logged in");
		}
		else if (path == "/me" && method == HttpMethod.GET)
		{
			Dictionary<string, object> me = new Dictionary<string, object>();
			me["id"] = sTestUser.Id;
			me["name"] = sTestUser.Name;
			result = new FBResult(SimpleJson.SimpleJson.SerializeObject(me));
		}
		else if (path == "/me/picture" && method == HttpMethod.GET)
		{
			if (sTestUser.Picture != null)
			{
				result = new FBResult(string.Empty, null, sTestUser.Picture);
			}
			else
			{
				result = new FBResult(string.Empty, "no picture");
			}
		}
		else if (path == "/me/scores" && method == HttpMethod.POST)
		{
			result = new FBResult("{\"success\":true}");
		}
		else
		{
			result = new FBResult(string.Empty, "unsupported request " + method + " " + query);
		}

		if (callback != null)
		{
			callback(result);
		}
	}
}
