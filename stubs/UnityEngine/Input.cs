// Part of the plain stand-in of the Unity engine for running the scripts without Unity: Input (fed by EngineHost), KeyCode, Time.
namespace UnityEngine
{
	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		internal static Vector3 s_MousePosition;
		internal static bool s_MouseHeld, s_MouseDown, s_MouseUp, s_EscapeDown;

		public static Vector3 mousePosition { get { return s_MousePosition; } }
		/// <summary>
		/// Only the left button (0) is fed; any other button always gives false here, while Unity
		/// also reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_MouseDown; }
		public static bool GetMouseButton(int button) { return button == 0 && s_MouseHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_MouseUp; }
		public static bool GetKeyDown(KeyCode key) { return key == KeyCode.Escape && s_EscapeDown; }

		internal static void EndFrame() { s_MouseDown = false; s_MouseUp = false; s_EscapeDown = false; }
		internal static void Reset() { s_MousePosition = Vector3.zero; s_MouseHeld = false; EndFrame(); }
	}

	public static class Time
	{
		internal static double s_Time, s_UnscaledTime;
		internal static float s_DeltaTime, s_UnscaledDeltaTime;
		internal static int s_FrameCount;
		static float s_TimeScale = 1f;

		public static float deltaTime { get { return s_DeltaTime; } }
		public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }
		public static float time { get { return (float)s_Time; } }
		public static float timeScale
		{
			get { return s_TimeScale; }
			set { s_TimeScale = value < 0f ? 0f : value; }
		}

		internal static void Advance(float unscaledDelta)
		{
			s_FrameCount++;
			s_UnscaledDeltaTime = unscaledDelta;
			s_DeltaTime = unscaledDelta * s_TimeScale;
			s_Time += s_DeltaTime;
			s_UnscaledTime += unscaledDelta;
		}

		internal static void Reset()
		{
			s_Time = s_UnscaledTime = 0;
			s_DeltaTime = s_UnscaledDeltaTime = 0f;
			s_FrameCount = 0;
			s_TimeScale = 1f;
		}
	}
}
