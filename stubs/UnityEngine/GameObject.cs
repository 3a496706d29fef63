// Part of the plain stand-in of the Unity engine for running the scripts without Unity: GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal string m_Tag = "Untagged";
		internal bool m_IsAsset;
		internal bool m_DontDestroy;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			m_IsAsset = Engine.AssetDepth > 0;
			m_Transform = new Transform();
			Engine.Attach(this, m_Transform);
			Engine.RegisterGameObject(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_Transform; } }
		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				if (!m_ActiveSelf) return false;
				Transform p = m_Transform.m_Parent;
				return (object)p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			m_ActiveSelf = value;
			Engine.RefreshTree(this);
		}

		/// <summary>
		/// Any string is taken as the tag here, with no check that the tag exists, and null becomes
		/// Untagged; Unity throws when a tag is set that the project does not define.
		/// </summary>
		public string tag { get { return m_Tag; } set { m_Tag = value ?? "Untagged"; } }

		// ---- components ----
		public Component AddComponent(Type componentType) { return Engine.AddComponent(this, componentType); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() { return GetComponent(typeof(T)) is T t ? t : default(T); }

		public T GetComponentInChildren<T>()
		{
			List<T> l = Engine.Collect<T>(this, typeof(T), true, false, true);
			return l.Count > 0 ? l[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Engine.Collect<T>(this, typeof(T), true, includeInactive, false).ToArray(); }

		// ---- messages ----
		public void SendMessage(string methodName)
		{
			bool found = Engine.SendToObject(this, methodName, null);
			if (!found)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// ---- finding ----
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.SceneGameObjects())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
	}
}
