// Part of the plain stand-in of the Unity engine for running the scripts without Unity: Object, its statics, ScriptableObject, TextAsset and the attributes.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class Object
	{
		static int s_NextId;
		internal int m_InstanceID;
		internal bool m_Destroyed;
		internal bool m_Destroying;
		string m_Name = string.Empty;

		public Object() { m_InstanceID = ++s_NextId; }

		internal void NewInstanceId() { m_InstanceID = ++s_NextId; }

		public string name { get { return GetName(); } set { SetName(value); } }
		internal virtual string GetName() { return m_Name; }
		internal virtual void SetName(string value) { m_Name = value ?? string.Empty; }

		internal static bool Alive(Object o) { return (object)o != null && !o.m_Destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = !Alive(a), bn = !Alive(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return Alive(o); }
		public override bool Equals(object other)
		{
			if (other == null) return !Alive(this);
			Object o = other as Object;
			return (object)o != null && this == o;
		}
		public override int GetHashCode() { return m_InstanceID; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// ---- Instantiate ----
		public static Object Instantiate(Object original) { return Engine.Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Instantiate(original, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }

		// ---- Destroy ----
		public static void Destroy(Object obj) { Engine.Destroy(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component c) go = c.gameObject;
			if (!Alive(go)) return;
			// In Unity, DontDestroyOnLoad works only for a root GameObject or a component on one,
			// and logs a warning otherwise. This stub instead marks the root of the target's
			// hierarchy, so a child target keeps its whole tree across level loads.
			go.transform.root.gameObject.m_DontDestroy = true;
		}

		// ---- Find ----
		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Engine.FindSceneObjects(type, true)) return o;
			return null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<Object> list = Engine.FindSceneObjects(typeof(T), false);
			T[] result = new T[list.Count];
			for (int i = 0; i < list.Count; i++) result[i] = (T)list[i];
			return result;
		}
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			so.name = string.Empty;
			Engine.SendMessageTo(so, "Awake", null, false);
			Engine.SendMessageTo(so, "OnEnable", null, false);
			return so;
		}
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
	}

	public class TextAsset : Object
	{
		byte[] m_Bytes;
		public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text ?? string.Empty); }
		internal TextAsset(byte[] bytes, string name) { m_Bytes = bytes ?? new byte[0]; this.name = name; }
		public byte[] bytes { get { return (byte[])m_Bytes.Clone(); } }
		public string text
		{
			get
			{
				int skip = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(m_Bytes, skip, m_Bytes.Length - skip);
			}
		}
	}

	// ---- attributes ----
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
}
