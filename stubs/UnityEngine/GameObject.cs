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
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, null) { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			m_IsAsset = Engine.AssetDepth > 0;
			m_Transform = new Transform();
			Engine.Attach(this, m_Transform);
			Engine.RegisterGameObject(this);
			if (components != null) foreach (Type t in components) AddComponent(t);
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
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public bool isStatic { get; set; }

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			m_ActiveSelf = value;
			Engine.RefreshTree(this);
		}

		public string tag { get { return m_Tag; } set { m_Tag = value ?? "Untagged"; } }
		public bool CompareTag(string tag) { return m_Tag == tag; }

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
		public Component GetComponent(string type)
		{
			foreach (Component c in m_Components)
				if (!c.m_Destroyed && c.GetType().Name == type) return c;
			return null;
		}

		public Component[] GetComponents(Type type) { return Engine.Collect<Component>(this, type, false, true, false).ToArray(); }
		public T[] GetComponents<T>() { return Engine.Collect<T>(this, typeof(T), false, true, false).ToArray(); }
		public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(Engine.Collect<T>(this, typeof(T), false, true, false)); }

		public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			List<Component> l = Engine.Collect<Component>(this, type, true, includeInactive, true);
			return l.Count > 0 ? l[0] : null;
		}
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			List<T> l = Engine.Collect<T>(this, typeof(T), true, includeInactive, true);
			return l.Count > 0 ? l[0] : default(T);
		}
		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return Engine.Collect<Component>(this, type, true, includeInactive, false).ToArray(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Engine.Collect<T>(this, typeof(T), true, includeInactive, false).ToArray(); }
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { results.Clear(); results.AddRange(GetComponentsInChildren<T>(includeInactive)); }

		public T GetComponentInParent<T>() { return GetComponentInParent(typeof(T)) is T t ? t : default(T); }
		public Component GetComponentInParent(Type type)
		{
			for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
			{
				if (!t.gameObject.activeInHierarchy) continue;
				Component c = t.gameObject.GetComponent(type);
				if ((object)c != null) return c;
			}
			return null;
		}
		public T[] GetComponentsInParent<T>(bool includeInactive = false)
		{
			List<T> result = new List<T>();
			for (Transform t = m_Transform; (object)t != null; t = t.m_Parent)
				if (includeInactive || t.gameObject.activeInHierarchy) result.AddRange(t.gameObject.GetComponents<T>());
			return result.ToArray();
		}

		// ---- messages ----
		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool found = Engine.SendToObject(this, methodName, value);
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
		{
			bool found = false;
			foreach (GameObject go in Engine.PreOrder(this)) found |= Engine.SendToObject(go, methodName, parameter);
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool found = false;
			for (Transform t = m_Transform; (object)t != null; t = t.m_Parent) found |= Engine.SendToObject(t.gameObject, methodName, value);
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// ---- finding ----
		public static GameObject Find(string name)
		{
			if (name == null) return null;
			if (name.Contains("/"))
			{
				string path = name.TrimStart('/');
				int slash = path.IndexOf('/');
				string rootName = slash < 0 ? path : path.Substring(0, slash);
				foreach (GameObject go in Engine.SceneGameObjects())
				{
					if ((object)go.m_Transform.m_Parent != null || go.name != rootName || !go.activeInHierarchy) continue;
					if (slash < 0) return go;
					Transform t = go.m_Transform.Find(path.Substring(slash + 1));
					if ((object)t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			foreach (GameObject go in Engine.SceneGameObjects())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.SceneGameObjects())
				if (go.m_Tag == tag && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> r = new List<GameObject>();
			foreach (GameObject go in Engine.SceneGameObjects())
				if (go.m_Tag == tag && go.activeInHierarchy) r.Add(go);
			return r.ToArray();
		}

		public static GameObject CreatePrimitive(PrimitiveType type)
		{
			GameObject go = new GameObject(type.ToString());
			Mesh mesh = new Mesh();
			mesh.name = type.ToString();
			mesh.bounds = new Bounds(Vector3.zero, Vector3.one);
			go.AddComponent<MeshFilter>().sharedMesh = mesh;
			go.AddComponent<MeshRenderer>();
			if (type == PrimitiveType.Cube) go.AddComponent<BoxCollider>();
			else go.AddComponent<MeshCollider>().sharedMesh = mesh;
			return go;
		}
	}

	public enum PrimitiveType { Sphere = 0, Capsule = 1, Cylinder = 2, Cube = 3, Plane = 4, Quad = 5 }
}
