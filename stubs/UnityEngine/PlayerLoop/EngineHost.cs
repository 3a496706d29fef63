// Part of the plain stand-in of the Unity engine for running the scripts without Unity: EngineHost, the host entry for the example and the tests (not Unity API).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>What Gizmos drew: Kind "Line" (From, To) or "Sphere" (From = centre, Radius).</summary>
	public class GizmoRecord
	{
		public string Kind;
		public Vector3 From;
		public Vector3 To;
		public float Radius;
		public Color Color;
	}

	/// <summary>The host's side of the engine: runs frames, feeds input, holds registered assets and scenes, records what happened.</summary>
	public static class EngineHost
	{
		public static readonly List<string> Logs = new List<string>();
		public static bool EchoLog;
		public static readonly List<string> PlayedClips = new List<string>();
		public static readonly List<GizmoRecord> Gizmos = new List<GizmoRecord>();
		public static readonly List<string> DeviceCalls = new List<string>();
		public static SystemLanguage SystemLanguage { get; set; } = SystemLanguage.English;
		public static bool QuitRequested { get; internal set; }
		public static string OpenedURL { get; internal set; }
		static readonly object s_LogLock = new object();

		public static string PlayerPrefsFile
		{
			get { return PlayerPrefs.File; }
			set { PlayerPrefs.UseFile(value); }
		}

		/// <summary>Destroys every object, forgets assets, scenes, coroutines and pending loads; resets input, time, language and the records.</summary>
		public static void Reset()
		{
			Engine.Reset();
			Input.Reset();
			Time.Reset();
			SystemLanguage = SystemLanguage.English;
			QuitRequested = false;
			OpenedURL = null;
			lock (s_LogLock) Logs.Clear();
			Gizmos.Clear();
			UnityEngine.Gizmos.color = Color.white;
			PlayedClips.Clear();
			DeviceCalls.Clear();
		}

		/// <summary>Runs one frame; deltaTime is unscaled (Time.deltaTime = deltaTime * Time.timeScale).</summary>
		public static void Frame(float deltaTime = 1f / 60f) { Engine.Frame(deltaTime); }

		/// <summary>Runs frames until <paramref name="seconds"/> of unscaled time passed.</summary>
		public static void Run(float seconds, float deltaTime = 1f / 60f)
		{
			if (deltaTime <= 0f) throw new ArgumentOutOfRangeException(nameof(deltaTime));
			double passed = 0;
			while (passed < seconds - 1e-6)
			{
				Engine.Frame(deltaTime);
				passed += deltaTime;
			}
		}

		public static void MouseDown(float x, float y)
		{
			Input.s_MousePosition = new Vector3(x, y, 0f);
			Input.s_MouseDown = true;
			Input.s_MouseHeld = true;
		}
		public static void MouseMove(float x, float y) { Input.s_MousePosition = new Vector3(x, y, 0f); }
		public static void MouseUp()
		{
			if (Input.s_MouseHeld) Input.s_MouseUp = true;
			Input.s_MouseHeld = false;
		}
		public static void PressEscape() { Input.s_EscapeDown = true; }

		/// <summary>Every GameObject created while build runs is an asset (a prefab): in no scene, no messages, not found.</summary>
		public static T BuildAsset<T>(Func<T> build) where T : Object { return Engine.BuildAsset(build); }

		/// <summary>Resources.Load(path) returns this asset (before files).</summary>
		public static void RegisterAsset(string path, Object asset) { Engine.Assets[path] = asset; }

		/// <summary>Application.LoadLevel(name) calls build; index = registration order.</summary>
		public static void RegisterScene(string name, Action build)
		{
			int i = Engine.SceneIndex(name);
			if (i >= 0) Engine.Scenes[i] = new KeyValuePair<string, Action>(name, build);
			else Engine.Scenes.Add(new KeyValuePair<string, Action>(name, build));
		}


		public static void SendApplicationPause(bool paused) { Engine.SendToAll("OnApplicationPause", paused, true); }

		/// <summary>Sends OnDrawGizmos to every active behaviour.</summary>
		public static void DrawGizmos() { Engine.SendToAll("OnDrawGizmos", null, false); }

		internal static void AddLog(string prefix, string message)
		{
			string line = prefix + message;
			lock (s_LogLock) Logs.Add(line);
			if (EchoLog) Console.Error.WriteLine(line);
		}
	}
}
