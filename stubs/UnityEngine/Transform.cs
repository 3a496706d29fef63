// Part of the plain stand-in of the Unity engine for running the scripts without Unity: Transform (the hierarchy and local/world values).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Vector3 m_LocalPosition;
		internal Quaternion m_LocalRotation = Quaternion.identity;
		internal Vector3 m_LocalScale = Vector3.one;
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();

		internal Transform() { }

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value.Normalized(); } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

		public Vector3 position
		{
			get { return (object)m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = (object)m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return (object)m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = ((object)m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value).Normalized(); }
		}
		public Vector3 lossyScale { get { return (object)m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p) { return DivScale(Quaternion.Inverse(rotation) * (p - position), lossyScale); }

		static Vector3 DivScale(Vector3 v, Vector3 s)
		{
			return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
		}

		// ---- hierarchy ----
		public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }
		public void SetParent(Transform parent) { SetParent(parent, true); }
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (!SetParentNoRefresh(parent, worldPositionStays)) return;
			Engine.RefreshTree(gameObject);
		}

		internal bool SetParentNoRefresh(Transform parent, bool worldPositionStays)
		{
			if (ReferenceEquals(parent, m_Parent)) return false;
			for (Transform t = parent; (object)t != null; t = t.m_Parent)
			{
				if (ReferenceEquals(t, this))
				{
					Debug.LogError("Cannot set the parent of " + name + " to itself or one of its children.");
					return false;
				}
			}
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			if ((object)m_Parent != null) m_Parent.m_Children.Remove(this);
			m_Parent = parent;
			if ((object)parent != null) parent.m_Children.Add(this);
			if (worldPositionStays)
			{
				rotation = wr;
				position = wp;
				m_LocalScale = (object)parent == null ? ws : DivScale(ws, parent.lossyScale);
			}
			return true;
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while ((object)t.m_Parent != null) t = t.m_Parent;
				return t;
			}
		}
		public int childCount { get { return m_Children.Count; } }
		public void SetSiblingIndex(int index)
		{
			// A root transform keeps its place here, while Unity also reorders root objects within
			// the scene.
			if ((object)m_Parent == null) return;
			List<Transform> l = m_Parent.m_Children;
			l.Remove(this);
			l.Insert(Mathf.Clamp(index, 0, l.Count), this);
		}
		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

		public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }
	}
}
