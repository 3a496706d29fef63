// Part of the plain stand-in of the Unity engine for running the scripts without Unity: meshes, renderers, materials, textures, sprites, Animator, ParticleSystem, audio, Gizmos, Camera, Screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Mesh : Object
	{
		Bounds m_Bounds;
		public Mesh() { }
		public Bounds bounds { get { return m_Bounds; } set { m_Bounds = value; } }
	}

	public class MeshFilter : Component
	{
		Mesh m_Mesh;
		bool m_OwnMesh;
		public Mesh sharedMesh { get { return m_Mesh; } }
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
		Material[] m_Materials = new Material[0];
		bool m_OwnMaterials;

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
		/// <summary>As in Unity, the first read gives this renderer its own copies of its materials.</summary>
		public Material material
		{
			get { OwnMaterials(); return m_Materials.Length > 0 ? m_Materials[0] : null; }
		}
		public Material[] materials
		{
			get { OwnMaterials(); return (Material[])m_Materials.Clone(); }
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

	public class Material : Object
	{
		public Texture mainTexture;
		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
		}
		public Material() { }
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		readonly int m_Width, m_Height;
		Color[] m_Pixels;
		/// <summary>Starts opaque white.</summary>
		public Texture2D(int width, int height)
		{
			m_Width = Math.Max(1, width);
			m_Height = Math.Max(1, height);
			m_Pixels = new Color[m_Width * m_Height];
			for (int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = Color.white;
		}
		public int width { get { return m_Width; } }
		public int height { get { return m_Height; } }
		/// <summary>Clamped to the edges.</summary>
		public Color GetPixel(int x, int y)
		{
			x = Mathf.Clamp(x, 0, m_Width - 1);
			y = Mathf.Clamp(y, 0, m_Height - 1);
			return m_Pixels[y * m_Width + x];
		}
		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= m_Width || y >= m_Height) return;
			m_Pixels[y * m_Width + x] = color;
		}
		/// <summary>
		/// Does nothing here because SetPixel already changes the array that GetPixel reads; in
		/// Unity Apply uploads the changed pixels to the GPU.
		/// </summary>
		public void Apply() { }
	}

	public class Sprite : Object
	{
		public Sprite() { }
	}

	public struct AnimatorStateInfo
	{
		internal float m_NormalizedTime;
		public float normalizedTime { get { return m_NormalizedTime; } }
	}

	public class Animator : Behaviour
	{
		/// <summary>Host setting (not Unity API): seconds of its one clip.</summary>
		public float Length = 1f;
		public float speed = 1f;
		internal float m_NormalizedTime;

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { m_NormalizedTime = m_NormalizedTime };
		}

		internal void Tick(float dt) { if (Length > 0f) m_NormalizedTime += dt * speed / Length; }
		internal override void EngineEnable() { m_NormalizedTime = 0f; }
		internal override void EngineAfterClone() { m_NormalizedTime = 0f; }
	}

	public class ParticleSystem : Component
	{
		bool m_Playing;
		public void Play() { foreach (ParticleSystem p in Systems()) p.m_Playing = true; }
		public void Stop() { foreach (ParticleSystem p in Systems()) p.m_Playing = false; }
		/// <summary>True while playing (here or in a child system).</summary>
		public bool IsAlive()
		{
			// Goes only by the Play and Stop flags, so it is false right after Stop; Unity's
			// IsAlive stays true while emitted particles still live.
			foreach (ParticleSystem p in Systems()) if (p.m_Playing) return true;
			return false;
		}
		IEnumerable<ParticleSystem> Systems()
		{
			if (gameObject == null) return new[] { this };
			return gameObject.GetComponentsInChildren<ParticleSystem>(true);
		}
	}

	public class AudioClip : Object
	{
		/// <summary>Seconds (settable by the host; default 1).</summary>
		public float length { get; set; } = 1f;
		public AudioClip() { }
	}

	public class AudioListener : Behaviour { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public float pitch = 1f;
		public float volume = 1f;
		public bool loop;
		bool m_Playing;
		double m_End;

		/// <summary>True after Play until Stop or, not looping, until the clip's length passed (unscaled time: audio ignores timeScale).</summary>
		public bool isPlaying { get { return m_Playing && (loop || Time.s_UnscaledTime < m_End - 1e-6); } }

		public void Play()
		{
			if (clip == null) return;
			m_Playing = true;
			m_End = Time.s_UnscaledTime + clip.length;
			if (!mute) EngineHost.PlayedClips.Add(clip.name);
		}
		public void PlayOneShot(AudioClip clip) { if (clip != null && !mute) EngineHost.PlayedClips.Add(clip.name); }
		public void Stop() { m_Playing = false; }

		internal override void EngineDisable() { m_Playing = false; }
	}

	/// <summary>Records what is drawn in EngineHost.Gizmos.</summary>
	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;
		public static void DrawLine(Vector3 from, Vector3 to) { EngineHost.Gizmos.Add(new GizmoRecord { Kind = "Line", From = from, To = to, Color = color }); }
		public static void DrawSphere(Vector3 center, float radius) { EngineHost.Gizmos.Add(new GizmoRecord { Kind = "Sphere", From = center, To = center, Radius = radius, Color = color }); }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		float UnitsPerPixel { get { return 2f * orthographicSize / Screen.height; } }

		/// <summary>
		/// Always maps orthographically around the camera position, ignoring any projection
		/// setting, unlike Unity.
		/// </summary>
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
	}

	public static class Screen
	{
		/// <summary>
		/// The size is fixed at 1280 by 720; Unity reports the real window or screen size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}
}
