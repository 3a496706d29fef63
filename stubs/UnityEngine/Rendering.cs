// Part of the plain stand-in of the Unity engine for running the scripts without Unity: meshes, renderers, materials, textures, sprites, Animator, ParticleSystem, audio, Gizmos, Camera, Screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Mesh : Object
	{
		Bounds m_Bounds;
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public Mesh() { }
		public Bounds bounds { get { return m_Bounds; } set { m_Bounds = value; } }
		public int vertexCount { get { return vertices.Length; } }
		public void RecalculateBounds()
		{
			if (vertices.Length == 0) { m_Bounds = new Bounds(); return; }
			Bounds b = new Bounds(vertices[0], Vector3.zero);
			foreach (Vector3 v in vertices) b.Encapsulate(v);
			m_Bounds = b;
		}
		public void RecalculateNormals() { }
		public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; colors = new Color[0]; }
	}

	public class MeshFilter : Component
	{
		Mesh m_Mesh;
		bool m_OwnMesh;
		public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; m_OwnMesh = false; } }
		/// <summary>As in Unity, the first read makes this filter its own copy of a shared mesh.</summary>
		public Mesh mesh
		{
			get
			{
				if (!Alive(m_Mesh)) { m_Mesh = new Mesh(); m_OwnMesh = true; }
				else if (!m_OwnMesh)
				{
					Mesh copy = (Mesh)Instantiate(m_Mesh);
					copy.name = m_Mesh.name + " Instance";
					m_Mesh = copy;
					m_OwnMesh = true;
				}
				return m_Mesh;
			}
			set { m_Mesh = value; m_OwnMesh = true; }
		}
		internal override void EngineAfterClone() { m_OwnMesh = false; }

		/// <summary>World box of a local box through the transform (8 corners).</summary>
		internal static Bounds WorldBounds(Bounds local, Transform t)
		{
			Vector3 mn = local.min, mx = local.max;
			Bounds b = new Bounds(t.TransformPoint(mn), Vector3.zero);
			for (int i = 1; i < 8; i++)
				b.Encapsulate(t.TransformPoint(new Vector3((i & 1) != 0 ? mx.x : mn.x, (i & 2) != 0 ? mx.y : mn.y, (i & 4) != 0 ? mx.z : mn.z)));
			return b;
		}
	}

	public class Renderer : Component
	{
		bool m_RendererEnabled = true;
		Material[] m_Materials = new Material[0];
		bool m_OwnMaterials;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		public int sortingLayerID;

		public bool enabled { get { return m_RendererEnabled; } set { m_RendererEnabled = value; } }
		public bool isVisible { get { return m_RendererEnabled && gameObject.activeInHierarchy; } }

		public Bounds bounds
		{
			get
			{
				MeshFilter mf = GetComponent<MeshFilter>();
				Mesh mesh = mf == null ? null : mf.sharedMesh;
				if (mesh == null) return new Bounds(transform.position, Vector3.zero);
				return MeshFilter.WorldBounds(mesh.bounds, transform);
			}
		}

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set { m_Materials = new[] { value }; m_OwnMaterials = false; }
		}
		public Material[] sharedMaterials
		{
			get { return (Material[])m_Materials.Clone(); }
			set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); m_OwnMaterials = false; }
		}
		/// <summary>As in Unity, the first read gives this renderer its own copies of its materials.</summary>
		public Material material
		{
			get { OwnMaterials(); return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set { m_Materials = new[] { value }; m_OwnMaterials = true; }
		}
		public Material[] materials
		{
			get { OwnMaterials(); return (Material[])m_Materials.Clone(); }
			set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); m_OwnMaterials = true; }
		}
		void OwnMaterials()
		{
			if (m_OwnMaterials) return;
			Material[] own = new Material[m_Materials.Length];
			for (int i = 0; i < own.Length; i++)
			{
				if (!Alive(m_Materials[i])) continue;
				own[i] = new Material(m_Materials[i]);
				own[i].name = m_Materials[i].name + " (Instance)";
			}
			m_Materials = own;
			m_OwnMaterials = true;
		}
		internal override void EngineAfterClone() { m_OwnMaterials = false; }
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX, flipY;
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { Shader s = new Shader(); s.name = name; return s; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		public Shader shader;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = Vector2.one;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			color = source.color;
			shader = source.shader;
			mainTextureOffset = source.mainTextureOffset;
			mainTextureScale = source.mainTextureScale;
		}
		public Material() { }
	}

	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
	public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }
	public enum TextureWrapMode { Repeat = 0, Clamp = 1 }

	public class Texture : Object
	{
		internal int m_Width, m_Height;
		public virtual int width { get { return m_Width; } set { m_Width = value; } }
		public virtual int height { get { return m_Height; } set { m_Height = value; } }
		public FilterMode filterMode;
		public TextureWrapMode wrapMode;
	}

	public class Texture2D : Texture
	{
		Color[] m_Pixels;
		/// <summary>Starts opaque white.</summary>
		public Texture2D(int width, int height)
		{
			m_Width = Math.Max(1, width);
			m_Height = Math.Max(1, height);
			m_Pixels = new Color[m_Width * m_Height];
			for (int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = Color.white;
		}
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public override int width { get { return m_Width; } set { } }
		public override int height { get { return m_Height; } set { } }
		/// <summary>Clamped to the edges.</summary>
		public Color GetPixel(int x, int y)
		{
			x = Mathf.Clamp(x, 0, m_Width - 1);
			y = Mathf.Clamp(y, 0, m_Height - 1);
			return m_Pixels[y * m_Width + x];
		}
		public Color GetPixelBilinear(float u, float v) { return GetPixel(Mathf.FloorToInt(u * m_Width), Mathf.FloorToInt(v * m_Height)); }
		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= m_Width || y >= m_Height) return;
			m_Pixels[y * m_Width + x] = color;
		}
		public Color[] GetPixels() { return (Color[])m_Pixels.Clone(); }
		public void SetPixels(Color[] colors) { if (colors != null && colors.Length == m_Pixels.Length) m_Pixels = (Color[])colors.Clone(); }
		public void Apply() { }
		public void Apply(bool updateMipmaps) { }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public Vector2 pivot;
		public Sprite() { }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture != null ? texture.name : string.Empty };
		}
	}

	public struct AnimatorStateInfo
	{
		internal float m_NormalizedTime, m_Length;
		internal string m_Name;
		public float normalizedTime { get { return m_NormalizedTime; } }
		public float length { get { return m_Length; } }
		public bool loop { get { return false; } }
		public bool IsName(string name) { return m_Name != null && (m_Name == name || m_Name.EndsWith("." + name)); }
	}

	public class Animator : Behaviour
	{
		/// <summary>Host setting (not Unity API): seconds of its one clip.</summary>
		public float Length = 1f;
		public float speed = 1f;
		internal float m_NormalizedTime;
		string m_State;
		readonly Dictionary<string, object> m_Parameters = new Dictionary<string, object>();

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { m_NormalizedTime = m_NormalizedTime, m_Length = Length, m_Name = m_State };
		}
		public void Play(string stateName) { Play(stateName, -1, 0f); }
		public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }
		public void Play(string stateName, int layer, float normalizedTime) { m_State = stateName; m_NormalizedTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime; }
		public void Rebind() { m_NormalizedTime = 0f; }
		public void SetTrigger(string name) { m_Parameters[name] = true; }
		public void ResetTrigger(string name) { m_Parameters.Remove(name); }
		public void SetBool(string name, bool value) { m_Parameters[name] = value; }
		public bool GetBool(string name) { return m_Parameters.TryGetValue(name, out object v) && v is bool b && b; }
		public void SetInteger(string name, int value) { m_Parameters[name] = value; }
		public int GetInteger(string name) { return m_Parameters.TryGetValue(name, out object v) && v is int i ? i : 0; }
		public void SetFloat(string name, float value) { m_Parameters[name] = value; }
		public float GetFloat(string name) { return m_Parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }

		internal void Tick(float dt) { if (Length > 0f) m_NormalizedTime += dt * speed / Length; }
		internal override void EngineEnable() { m_NormalizedTime = 0f; }
		internal override void EngineAfterClone() { m_NormalizedTime = 0f; }
	}

	public class ParticleSystem : Component
	{
		bool m_Playing;
		public bool playOnAwake = true;
		public bool loop;
		public float duration = 1f;
		public bool isPlaying { get { return m_Playing; } }
		public bool isStopped { get { return !m_Playing; } }
		public bool isPaused { get { return false; } }
		public void Play() { Play(true); }
		public void Play(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) p.m_Playing = true; }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) p.m_Playing = false; }
		public void Pause() { }
		public void Clear() { }
		public void Clear(bool withChildren) { }
		public void Emit(int count) { }
		/// <summary>True while playing (here or, withChildren, in a child system).</summary>
		public bool IsAlive() { return IsAlive(true); }
		public bool IsAlive(bool withChildren)
		{
			foreach (ParticleSystem p in Systems(withChildren)) if (p.m_Playing) return true;
			return false;
		}
		IEnumerable<ParticleSystem> Systems(bool withChildren)
		{
			if (!withChildren || gameObject == null) return new[] { this };
			return gameObject.GetComponentsInChildren<ParticleSystem>(true);
		}
	}

	public class AudioClip : Object
	{
		/// <summary>Seconds (settable by the host; default 1).</summary>
		public float length { get; set; } = 1f;
		public int frequency { get; set; } = 44100;
		public int channels { get; set; } = 2;
		public int samples { get { return (int)(length * frequency); } }
		public AudioClip() { }
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public float pitch = 1f;
		public float volume = 1f;
		public bool loop;
		public bool playOnAwake = true;
		public int priority = 128;
		public bool ignoreListenerPause;
		bool m_Playing;
		double m_Start, m_End;

		/// <summary>True after Play until Stop or, not looping, until the clip's length (scaled time) passed.</summary>
		public bool isPlaying { get { return m_Playing && (loop || Time.s_Time < m_End - 1e-6); } }
		public float time { get { return isPlaying ? (float)(Time.s_Time - m_Start) : 0f; } set { } }

		public void Play()
		{
			if (clip == null) return;
			m_Playing = true;
			m_Start = Time.s_Time;
			m_End = m_Start + clip.length;
			if (!mute) EngineHost.PlayedClips.Add(clip.name);
		}
		public void Play(ulong delay) { Play(); }
		public void PlayDelayed(float delay) { Play(); }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { if (clip != null && !mute) EngineHost.PlayedClips.Add(clip.name); }
		public void Stop() { m_Playing = false; }
		public void Pause() { m_Playing = false; }
		public void UnPause() { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { if (clip != null) EngineHost.PlayedClips.Add(clip.name); }

		internal override void EngineEnable() { if (playOnAwake && clip != null) Play(); }
		internal override void EngineDisable() { m_Playing = false; }
	}

	/// <summary>Records what is drawn in EngineHost.Gizmos.</summary>
	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static void DrawLine(Vector3 from, Vector3 to) { EngineHost.Gizmos.Add(new GizmoRecord { Kind = "Line", From = from, To = to, Color = color }); }
		public static void DrawSphere(Vector3 center, float radius) { EngineHost.Gizmos.Add(new GizmoRecord { Kind = "Sphere", From = center, To = center, Radius = radius, Color = color }); }
		public static void DrawWireSphere(Vector3 center, float radius) { DrawSphere(center, radius); }
		public static void DrawRay(Vector3 from, Vector3 direction) { DrawLine(from, from + direction); }
	}

	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public float depth;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public Color backgroundColor = Color.black;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public int cullingMask = -1;

		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public Rect pixelRect { get { return new Rect(0, 0, Screen.width, Screen.height); } }

		float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			float u = UnitsPerPixel;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * u, c.y + (p.y - Screen.height / 2f) * u, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			float u = UnitsPerPixel;
			return new Vector3((w.x - c.x) / u + Screen.width / 2f, (w.y - c.y) / u + Screen.height / 2f, w.z - c.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v) { return ScreenToWorldPoint(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z)); }
		public Vector3 WorldToViewportPoint(Vector3 w) { Vector3 s = WorldToScreenPoint(w); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
		public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
		public Ray ScreenPointToRay(Vector3 p) { Vector3 w = ScreenToWorldPoint(new Vector3(p.x, p.y, 0f)); return new Ray(w, transform.forward); }

		/// <summary>The first active, enabled camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.SceneGameObjects())
				{
					if (go.m_Tag != "MainCamera" || !go.activeInHierarchy) continue;
					foreach (Component c in go.m_Components)
						if (c is Camera cam && !cam.m_Destroyed && cam.m_EnabledFlag) return cam;
				}
				return null;
			}
		}
		public static Camera current { get { return main; } }
		public static Camera[] allCameras
		{
			get
			{
				List<Camera> r = new List<Camera>();
				foreach (Object o in Engine.FindSceneObjects(typeof(Camera), false)) if (((Camera)o).m_EnabledFlag) r.Add((Camera)o);
				return r.ToArray();
			}
		}
	}

	public static class Screen
	{
		public static int width { get { return EngineHost.s_ScreenWidth; } }
		public static int height { get { return EngineHost.s_ScreenHeight; } }
		public static float dpi { get { return 160f; } }
		public static int sleepTimeout { get; set; }
		public static bool fullScreen { get; set; } = true;
	}

	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }
}
