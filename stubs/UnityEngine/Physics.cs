// Part of the plain stand-in of the Unity engine for running the scripts without Unity: colliders, Physics2D.Raycast as a point query and Physics.Raycast along +z.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider2D : Behaviour
	{
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
		public bool OverlapPoint(Vector2 point)
		{
			Bounds b = bounds;
			return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		/// <summary>World box: centred on the position, size * lossyScale (no rotation).</summary>
		public override Bounds bounds
		{
			get
			{
				Vector3 p = transform.position, s = transform.lossyScale;
				return new Bounds(p, new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0f));
			}
		}
	}

	public struct RaycastHit2D
	{
		internal Collider2D m_Collider;
		public Collider2D collider { get { return m_Collider; } }
	}

	public static class Physics2D
	{
		/// <summary>A point query at origin (the direction is not used): the enabled box collider of an active scene object containing it, lowest z first (ties: newest first).</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			List<Collider2D> hits = new List<Collider2D>();
			foreach (Object o in Engine.FindSceneObjects(typeof(Collider2D), false))
			{
				Collider2D c = (Collider2D)o;
				if (c.m_EnabledFlag && c.OverlapPoint(origin)) hits.Add(c);
			}
			hits.Sort((a, b) =>
			{
				int z = a.transform.position.z.CompareTo(b.transform.position.z);
				return z != 0 ? z : b.m_InstanceID.CompareTo(a.m_InstanceID);
			});
			return hits.Count > 0 ? new RaycastHit2D { m_Collider = hits[0] } : new RaycastHit2D();
		}
	}

	public class Collider : Behaviour
	{
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public override Bounds bounds { get { return MeshFilter.WorldBounds(new Bounds(Vector3.zero, size), transform); } }
	}

	public class MeshCollider : Collider
	{
		Mesh m_Mesh;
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
		public Vector3 point { get { return m_Point; } }
		public Vector2 textureCoord { get { return m_TextureCoord; } }
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction) { return RaycastAll(origin).Length > 0; }
		public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray.origin); }

		/// <summary>Along +z only (the direction is not used): every enabled collider of an active scene object whose world
		/// box contains origin x/y and reaches origin z; nearest first.</summary>
		static RaycastHit[] RaycastAll(Vector3 origin)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			foreach (Object o in Engine.FindSceneObjects(typeof(Collider), false))
			{
				Collider c = (Collider)o;
				if (!c.m_EnabledFlag) continue;
				Bounds b = c.bounds;
				Vector3 mn = b.min, mx = b.max;
				if (origin.x < mn.x || origin.x > mx.x || origin.y < mn.y || origin.y > mx.y || mx.z < origin.z) continue;
				Vector3 p = new Vector3(origin.x, origin.y, Math.Max(origin.z, mn.z));
				float d = p.z - origin.z;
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
