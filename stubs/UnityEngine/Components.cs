// Part of the plain stand-in of the Unity engine for running the scripts without Unity: Component, Behaviour, MonoBehaviour and the coroutine yield types.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;
		internal bool m_Awoken;       // Awake was sent
		internal bool m_EnabledState; // OnEnable was sent and OnDisable not yet
		internal bool m_Started;      // Start was sent

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return (object)m_GameObject == null ? null : m_GameObject.m_Transform; } }
		internal override string GetName() { return (object)m_GameObject == null ? string.Empty : m_GameObject.name; }
		internal override void SetName(string value) { if ((object)m_GameObject != null) m_GameObject.name = value; }

		/// <summary>The old shortcut to the Renderer on the same object.</summary>
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }

		// Engine-side hooks of built-in components (not Unity API).
		internal virtual bool EnabledFlag { get { return true; } }
		internal virtual void EngineEnable() { }
		internal virtual void EngineDisable() { }
		internal virtual void EngineAfterClone() { }
	}

	public class Behaviour : Component
	{
		internal bool m_EnabledFlag = true;
		public bool enabled
		{
			get { return m_EnabledFlag; }
			set
			{
				if (m_EnabledFlag == value) return;
				m_EnabledFlag = value;
				Engine.RefreshComponent(this);
			}
		}
		internal override bool EnabledFlag { get { return m_EnabledFlag; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName)
		{
			IEnumerator routine = Engine.InvokeForRoutine(this, methodName);
			if (routine == null) return null;
			return Engine.StartCoroutine(this, routine, methodName);
		}
		public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, c => c.m_Method == methodName); }
		public void StopCoroutine(Coroutine routine) { Engine.StopCoroutines(this, c => ReferenceEquals(c, routine)); }
		public void StopAllCoroutines() { Engine.StopCoroutines(this, c => true); }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal string m_Method;
		internal bool m_Done;
		internal int m_Kind;          // Engine.Wait* constants
		internal object m_Wait;
		internal double m_ResumeAt;
		internal int m_YieldFrame;
		internal List<Coroutine> m_Waiters;
		internal Coroutine() { }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
}
