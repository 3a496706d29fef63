// Part of the plain stand-in of the Unity engine for running the scripts without Unity: colliders, Physics2D.Raycast as a point query and Physics.Raycast along +z.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		public bool OverlapPoint(Vector2 point)
		{
			Bounds b = bounds;
			return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 offset;
		public Vector2 size = Vector2.one;
		public Vector2 center { get { return offset; } set { offset = value; } }
		/// <summary>World box: position + offset * lossyScale, size * lossyScale (no rotation).</summary>
		public override Bounds bounds
		{
			get
			{
				Vector3 p = transform.position, s = transform.lossyScale;
				return new Bounds(new Vector3(p.x + offset.x * s.x, p.y + offset.y * s.y, p.z), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0f));
			}
		}
	}

	public struct RaycastHit2D
	{
		internal Collider2D m_Collider;
		internal Vector2 m_Point;
		public Collider2D collider { get { return m_Collider; } }
		public Vector2 point { get { return m_Point; } }
		public Vector2 normal { get { return Vector2.zero; } }
		public float distance { get { return 0f; } }
		public float fraction { get { return 0f; } }
		public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.m_Collider != null; }
	}

	public static class Physics2D
	{
		public const int DefaultRaycastLayers = -5;
		public const int AllLayers = -1;

		/// <summary>A point query at origin: the enabled box collider of an active scene object containing it, lowest z first (ties: newest first).</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return Raycast(origin, direction, float.PositiveInfinity, -1); }
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) { return Raycast(origin, direction, distance, -1); }
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
		{
			RaycastHit2D[] all = RaycastAll(origin, direction, distance, layerMask);
			return all.Length > 0 ? all[0] : new RaycastHit2D();
		}
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction) { return RaycastAll(origin, direction, float.PositiveInfinity, -1); }
		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance, int layerMask = -1)
		{
			List<Collider2D> hits = new List<Collider2D>();
			foreach (Object o in Engine.FindSceneObjects(typeof(Collider2D), false))
			{
				Collider2D c = (Collider2D)o;
				if (c.m_EnabledFlag && (layerMask & (1 << c.gameObject.layer)) != 0 && c.OverlapPoint(origin)) hits.Add(c);
			}
			hits.Sort((a, b) =>
			{
				int z = a.transform.position.z.CompareTo(b.transform.position.z);
				return z != 0 ? z : b.m_InstanceID.CompareTo(a.m_InstanceID);
			});
			RaycastHit2D[] result = new RaycastHit2D[hits.Count];
			for (int i = 0; i < hits.Count; i++) result[i] = new RaycastHit2D { m_Collider = hits[i], m_Point = origin };
			return result;
		}
		public static Collider2D OverlapPoint(Vector2 point)
		{
			RaycastHit2D hit = Raycast(point, Vector2.zero);
			return hit.collider;
		}
	}

	public class Collider : Behaviour
	{
		public bool isTrigger;
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds { get { return MeshFilter.WorldBounds(new Bounds(center, size), transform); } }
	}

	public class MeshCollider : Collider
	{
		Mesh m_Mesh;
		public bool convex;
		/// <summary>Unset, it is the MeshFilter's mesh (as Unity assigns it when the collider is added).</summary>
		public Mesh sharedMesh
		{
			get
			{
				if (m_Mesh == null && m_GameObject != null)
				{
					MeshFilter mf = GetComponent<MeshFilter>();
					if (mf != null) return mf.sharedMesh;
				}
				return m_Mesh;
			}
			set { m_Mesh = value; }
		}
		public override Bounds bounds
		{
			get
			{
				Mesh mesh = sharedMesh;
				return mesh == null ? new Bounds(transform.position, Vector3.zero) : MeshFilter.WorldBounds(mesh.bounds, transform);
			}
		}
	}

	public struct RaycastHit
	{
		internal Collider m_Collider;
		internal Vector3 m_Point;
		internal float m_Distance;
		internal Vector2 m_TextureCoord;
		public Collider collider { get { return m_Collider; } }
		public Vector3 point { get { return m_Point; } set { m_Point = value; } }
		public float distance { get { return m_Distance; } set { m_Distance = value; } }
		public Vector2 textureCoord { get { return m_TextureCoord; } }
		public Vector3 normal { get { return Vector3.back; } }
		public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;
		public const int AllLayers = -1;

		public static bool Raycast(Vector3 origin, Vector3 direction) { return RaycastAll(origin, direction, float.PositiveInfinity, -1).Length > 0; }
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) { return RaycastAll(origin, direction, maxDistance, -1).Length > 0; }
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) { return RaycastAll(origin, direction, maxDistance, layerMask).Length > 0; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(origin, direction, out hitInfo, float.PositiveInfinity, -1); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) { return Raycast(origin, direction, out hitInfo, maxDistance, -1); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			RaycastHit[] all = RaycastAll(origin, direction, maxDistance, layerMask);
			hitInfo = all.Length > 0 ? all[0] : new RaycastHit();
			return all.Length > 0;
		}
		public static bool Raycast(Ray ray) { return Raycast(ray.origin, ray.direction); }
		public static bool Raycast(Ray ray, float maxDistance) { return Raycast(ray.origin, ray.direction, maxDistance); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance); }

		public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray.origin, ray.direction, float.PositiveInfinity, -1); }
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) { return RaycastAll(ray.origin, ray.direction, maxDistance, -1); }
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction) { return RaycastAll(origin, direction, float.PositiveInfinity, -1); }
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance) { return RaycastAll(origin, direction, maxDistance, -1); }

		/// <summary>Along +z only (the direction is not used): every enabled collider of an active scene object whose world
		/// box contains origin x/y and reaches origin z; nearest first.</summary>
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Object o in Engine.FindSceneObjects(typeof(Collider), false))
			{
				Collider c = (Collider)o;
				if (!c.m_EnabledFlag || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
				Bounds b = c.bounds;
				Vector3 mn = b.min, mx = b.max;
				if (origin.x < mn.x || origin.x > mx.x || origin.y < mn.y || origin.y > mx.y || mx.z < origin.z) continue;
				Vector3 p = new Vector3(origin.x, origin.y, Math.Max(origin.z, mn.z));
				float d = p.z - origin.z;
				if (d > maxDistance) continue;
				RaycastHit hit = new RaycastHit { m_Collider = c, m_Point = p, m_Distance = d };
				if (c is MeshCollider)
				{
					Vector3 s = b.size;
					hit.m_TextureCoord = new Vector2(s.x == 0 ? 0 : (p.x - mn.x) / s.x, s.y == 0 ? 0 : (p.y - mn.y) / s.y);
				}
				hits.Add(hit);
			}
			hits.Sort((a, b) => a.m_Distance.CompareTo(b.m_Distance));
			return hits.ToArray();
		}
	}
}
