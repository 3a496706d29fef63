// Part of the plain stand-in of the Unity engine for running the scripts without Unity: Application, Debug, SystemLanguage, RuntimePlatform and AndroidJavaClass (the device stand-in).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hungarian = Hugarian
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

	public static class Application
	{
		public static void Quit() { EngineHost.QuitRequested = true; }
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static void LoadLevel(int index)
		{
			if (index < 0 || index >= Engine.Scenes.Count)
			{
				Debug.LogError("Level '" + index + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			Engine.LoadLevel(Engine.Scenes[index].Key);
		}
		public static string loadedLevelName { get { return Engine.LoadedLevelName; } }
		public static int loadedLevel { get { return Engine.LoadedLevel; } }
		public static int levelCount { get { return Engine.Scenes.Count; } }
		public static void OpenURL(string url) { EngineHost.OpenedURL = url; Debug.Log("OpenURL " + url); }
		public static SystemLanguage systemLanguage { get { return EngineHost.SystemLanguage; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool isMobilePlatform { get { return true; } }
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		public static string persistentDataPath { get { return Path.Combine(Path.GetTempPath(), "unity-standin-data"); } }
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static string version { get { return "1.0"; } }
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { EngineHost.AddLog("Log: ", Str(message)); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
		public static void LogWarning(object message) { EngineHost.AddLog("Warning: ", Str(message)); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
		public static void LogError(object message) { EngineHost.AddLog("Error: ", Str(message)); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
		public static void LogException(Exception exception) { EngineHost.AddLog("Error: ", exception == null ? "Null" : exception.ToString()); }
		public static void LogException(Exception exception, Object context) { LogException(exception); }
		public static void Assert(bool condition) { if (!condition) LogError("Assertion failed"); }
		public static void Assert(bool condition, object message) { if (!condition) LogError(message); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void Break() { }
		static string Str(object message) { return message == null ? "Null" : message.ToString(); }
	}

	/// <summary>Stands in for the Android device: every static call is recorded in EngineHost.DeviceCalls and logged.</summary>
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string m_ClassName;
		public AndroidJavaObject(string className, params object[] args) { m_ClassName = className; }
		internal object Record(string method, object[] args)
		{
			List<string> parts = new List<string>();
			if (args != null) foreach (object a in args) parts.Add(a == null ? "null" : Convert.ToString(a, System.Globalization.CultureInfo.InvariantCulture));
			string call = m_ClassName + "." + method + "(" + string.Join(", ", parts) + ")";
			EngineHost.DeviceCalls.Add(call);
			Debug.Log("Device: " + call);
			return null;
		}
		public void Call(string methodName, params object[] args) { Record(methodName, args); }
		public T Call<T>(string methodName, params object[] args) { Record(methodName, args); return default(T); }
		public void CallStatic(string methodName, params object[] args) { Record(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { Record(methodName, args); return default(T); }
		public T GetStatic<T>(string fieldName) { return default(T); }
		public T Get<T>(string fieldName) { return default(T); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
