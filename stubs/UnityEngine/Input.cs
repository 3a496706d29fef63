// Part of the plain stand-in of the Unity engine for running the scripts without Unity: Input (fed by EngineHost), KeyCode, Time.
namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
		A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
		N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Menu = 319,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
	}

	public static class Input
	{
		internal static Vector3 s_MousePosition;
		internal static bool s_MouseHeld, s_MouseDown, s_MouseUp, s_EscapeDown;

		public static Vector3 mousePosition { get { return s_MousePosition; } }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_MouseDown; }
		public static bool GetMouseButton(int button) { return button == 0 && s_MouseHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_MouseUp; }
		public static bool GetKeyDown(KeyCode key) { return (key == KeyCode.Escape && s_EscapeDown) || (key == KeyCode.Mouse0 && s_MouseDown); }
		public static bool GetKey(KeyCode key) { return (key == KeyCode.Escape && s_EscapeDown) || (key == KeyCode.Mouse0 && s_MouseHeld); }
		public static bool GetKeyUp(KeyCode key) { return key == KeyCode.Mouse0 && s_MouseUp; }
		public static bool anyKeyDown { get { return s_MouseDown || s_EscapeDown; } }
		public static bool anyKey { get { return s_MouseHeld || s_EscapeDown; } }
		public static int touchCount { get { return 0; } }
		public static bool multiTouchEnabled { get; set; }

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
		public static float smoothDeltaTime { get { return s_DeltaTime; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float time { get { return (float)s_Time; } }
		public static float timeSinceLevelLoad { get { return (float)s_Time; } }
		public static float unscaledTime { get { return (float)s_UnscaledTime; } }
		public static float realtimeSinceStartup { get { return (float)s_UnscaledTime; } }
		public static int frameCount { get { return s_FrameCount; } }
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
			s_UnscaledTime += unscaledDelta;
			s_Time += s_DeltaTime;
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
