// Part of the plain stand-in of the Unity engine for running the scripts without Unity: Application, Debug, SystemLanguage and AndroidJavaClass (the device stand-in).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SystemLanguage { English, ChineseTraditional }

	public static class Application
	{
		public static void Quit() { EngineHost.QuitRequested = true; }
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static string loadedLevelName { get { return Engine.LoadedLevelName; } }
		public static void OpenURL(string url) { EngineHost.OpenedURL = url; Debug.Log("OpenURL " + url); }
		public static SystemLanguage systemLanguage { get { return EngineHost.SystemLanguage; } }
	}

	public static class Debug
	{
		public static void Log(object message) { EngineHost.AddLog("Log: ", Str(message)); }
		public static void LogWarning(object message) { EngineHost.AddLog("Warning: ", Str(message)); }
		public static void LogError(object message) { EngineHost.AddLog("Error: ", Str(message)); }
		public static void LogException(Exception exception) { EngineHost.AddLog("Error: ", exception == null ? "Null" : exception.ToString()); }
		static string Str(object message) { return message == null ? "Null" : message.ToString(); }
	}

	/// <summary>Stands in for the Android device: every static call is recorded in EngineHost.DeviceCalls and logged.</summary>
	public class AndroidJavaClass : IDisposable
	{
		readonly string m_ClassName;
		public AndroidJavaClass(string className) { m_ClassName = className; }
		public void CallStatic(string methodName, params object[] args)
		{
			List<string> parts = new List<string>();
			if (args != null) foreach (object a in args) parts.Add(a == null ? "null" : Convert.ToString(a, System.Globalization.CultureInfo.InvariantCulture));
			string call = m_ClassName + "." + methodName + "(" + string.Join(", ", parts) + ")";
			EngineHost.DeviceCalls.Add(call);
			Debug.Log("Device: " + call);
		}
		public void Dispose() { }
	}
}
