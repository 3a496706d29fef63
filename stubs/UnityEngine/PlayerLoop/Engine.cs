// Part of the plain stand-in of the Unity engine for running the scripts without Unity: the engine core (object registry, activation, messages, destroy, cloning, coroutines, the frame).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
		internal static readonly List<Animator> Animators = new List<Animator>();
		internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
		internal static readonly List<Object> PendingDestroy = new List<Object>();
		internal static readonly List<GameObject> Held = new List<GameObject>();
		static readonly HashSet<GameObject> s_HeldSet = new HashSet<GameObject>();

		internal static int AssetDepth;
		internal static int HoldDepth;
		internal static bool InFrame;
		internal static string PendingLevel;

		internal static readonly List<KeyValuePair<string, Action>> Scenes = new List<KeyValuePair<string, Action>>();
		internal static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		internal static string LoadedLevelName = string.Empty;

		// ================= registry =================

		internal static void RegisterGameObject(GameObject go) { Objects.Add(go); }

		internal static void Attach(GameObject go, Component c)
		{
			c.m_GameObject = go;
			go.m_Components.Add(c);
			if (c is MonoBehaviour mb) Behaviours.Add(mb);
			else if (c is Animator a) Animators.Add(a);
		}

		internal static IEnumerable<GameObject> SceneGameObjects()
		{
			foreach (GameObject go in Objects.ToArray())
				if (!go.m_Destroyed && !go.m_IsAsset) yield return go;
		}

		internal static List<Object> FindSceneObjects(Type type, bool firstOnly)
		{
			List<Object> result = new List<Object>();
			foreach (GameObject go in SceneGameObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) { result.Add(go); if (firstOnly) return result; }
				foreach (Component c in go.m_Components)
				{
					if (c.m_Destroyed || !type.IsInstanceOfType(c)) continue;
					result.Add(c);
					if (firstOnly) return result;
				}
			}
			return result;
		}

		internal static List<GameObject> PreOrder(GameObject root)
		{
			List<GameObject> list = new List<GameObject>();
			AddPreOrder(root, list);
			return list;
		}
		static void AddPreOrder(GameObject go, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform c in go.m_Transform.m_Children.ToArray()) AddPreOrder(c.gameObject, list);
		}

		internal static List<T> Collect<T>(GameObject root, Type type, bool recursive, bool includeInactive, bool firstOnly)
		{
			List<T> result = new List<T>();
			CollectInto(root, type, recursive, includeInactive, firstOnly, result);
			return result;
		}
		static bool CollectInto<T>(GameObject go, Type type, bool recursive, bool includeInactive, bool firstOnly, List<T> result)
		{
			if (!includeInactive && !go.activeInHierarchy) return false;
			foreach (Component c in go.m_Components)
			{
				if (c.m_Destroyed || !type.IsInstanceOfType(c)) continue;
				result.Add((T)(object)c);
				if (firstOnly) return true;
			}
			if (!recursive) return false;
			foreach (Transform t in go.m_Transform.m_Children.ToArray())
				if (CollectInto(t.gameObject, type, true, includeInactive, firstOnly, result)) return true;
			return false;
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			// Unity throws a MissingReferenceException when a destroyed GameObject is used here;
			// this stub throws a NullReferenceException instead.
			if (!Object.Alive(go)) throw new NullReferenceException("AddComponent on a destroyed GameObject");
			if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Transform))
			{
				Debug.LogError("AddComponent asking for invalid type " + type);
				return null;
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(go, c);
			RefreshComponent(c);
			return c;
		}

		// ================= activation =================

		static void Hold(GameObject go)
		{
			if (s_HeldSet.Add(go)) Held.Add(go);
		}

		internal static void RefreshTree(GameObject go)
		{
			if (!Object.Alive(go) || go.m_IsAsset) return;
			if (HoldDepth > 0)
			{
				foreach (GameObject g in PreOrder(go)) Hold(g);
				return;
			}
			foreach (Component c in go.m_Components.ToArray()) RefreshComponent(c);
			foreach (Transform t in go.m_Transform.m_Children.ToArray()) RefreshTree(t.gameObject);
		}

		internal static void RefreshComponent(Component c)
		{
			if (c.m_Destroyed || c.m_Destroying || c is Transform) return;
			GameObject go = c.m_GameObject;
			if (go.m_IsAsset || go.m_Destroying) return;
			if (HoldDepth > 0) { Hold(go); return; }
			bool active = go.activeInHierarchy;
			if (active && !c.m_Awoken)
			{
				c.m_Awoken = true;
				SendMessageTo(c, "Awake", null, false);
				if (c.m_Destroyed || c.m_Destroying) return;
				active = go.activeInHierarchy;
			}
			bool shouldEnable = active && c.EnabledFlag;
			if (shouldEnable && !c.m_EnabledState)
			{
				c.m_EnabledState = true;
				c.EngineEnable();
				SendMessageTo(c, "OnEnable", null, false);
			}
			else if (!shouldEnable && c.m_EnabledState) Disable(c);
			if (!go.activeInHierarchy && c is MonoBehaviour mb) StopCoroutines(mb, co => true);
		}

		static void Disable(Component c)
		{
			c.m_EnabledState = false;
			SendMessageTo(c, "OnDisable", null, false);
			c.EngineDisable();
		}

		static void ReleaseHeld()
		{
			while (Held.Count > 0)
			{
				List<GameObject> list = new List<GameObject>(Held);
				Held.Clear();
				s_HeldSet.Clear();
				list.Sort((a, b) => a.m_InstanceID.CompareTo(b.m_InstanceID));
				foreach (GameObject go in list)
					if (Object.Alive(go))
						foreach (Component c in go.m_Components.ToArray()) RefreshComponent(c);
			}
		}

		// ================= messages =================

		static readonly Dictionary<(Type, string), MethodInfo[]> s_Methods = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] FindMethods(Type type, string name)
		{
			var key = (type, name);
			if (s_Methods.TryGetValue(key, out MethodInfo[] found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(Object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition) list.Add(m);
				if (list.Count > 0) break; // the most derived declaration wins
			}
			found = list.ToArray();
			s_Methods[key] = found;
			return found;
		}

		static MethodInfo Choose(MethodInfo[] methods, object arg, bool hasArg)
		{
			MethodInfo zero = null, one = null;
			foreach (MethodInfo m in methods)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) zero = zero ?? m;
				else if (one == null || (arg != null && ps[0].ParameterType.IsInstanceOfType(arg))) one = m;
			}
			if (hasArg && arg != null && one != null && one.GetParameters()[0].ParameterType.IsInstanceOfType(arg)) return one;
			if (hasArg) return one ?? zero;
			return zero ?? one;
		}

		/// <summary>Calls the message on one MonoBehaviour or ScriptableObject; exceptions are logged. Returns whether it has the method.</summary>
		internal static bool SendMessageTo(Object target, string name, object arg, bool hasArg)
		{
			if (!(target is MonoBehaviour) && !(target is ScriptableObject)) return false;
			MethodInfo[] methods = FindMethods(target.GetType(), name);
			if (methods.Length == 0) return false;
			MethodInfo m = Choose(methods, arg, hasArg);
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				args = new[] { arg == null && pt.IsValueType ? Activator.CreateInstance(pt) : arg };
			}
			try
			{
				object result = m.Invoke(target, args);
				// Unity runs only some messages, such as Start, as coroutines, and reports an
				// error when methods like Awake or Update return IEnumerator. This stub starts a
				// coroutine for any message sent to a MonoBehaviour whose method returns an
				// IEnumerator.
				if (result is IEnumerator routine && target is MonoBehaviour mb) StartCoroutine(mb, routine, name);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (Exception e) { Debug.LogException(e); }
			return true;
		}

		/// <summary>SendMessage: every MonoBehaviour of an active GameObject that has the method.</summary>
		internal static bool SendToObject(GameObject go, string name, object arg)
		{
			if (!Object.Alive(go) || !go.activeInHierarchy) return false;
			bool found = false;
			foreach (Component c in go.m_Components.ToArray())
				if (!c.m_Destroyed && c is MonoBehaviour) found |= SendMessageTo(c, name, arg, arg != null);
			return found;
		}

		internal static IEnumerator InvokeForRoutine(MonoBehaviour mb, string name)
		{
			MethodInfo m = Array.Find(FindMethods(mb.GetType(), name), x => x.GetParameters().Length == 0);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.LogError("Coroutine '" + name + "' couldn't be started!");
				return null;
			}
			try
			{
				return (IEnumerator)m.Invoke(mb, null);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
		}

		/// <summary>Sends a message to every active MonoBehaviour in the scene (and persistent objects).</summary>
		internal static void SendToAll(string name, object arg, bool hasArg)
		{
			foreach (MonoBehaviour mb in Behaviours.ToArray())
				if (!mb.m_Destroyed && !mb.m_GameObject.m_IsAsset && mb.m_GameObject.activeInHierarchy && mb.m_Awoken)
					SendMessageTo(mb, name, arg, hasArg);
		}

		// ================= destroy =================

		internal static void Destroy(Object obj)
		{
			// As in Unity, at the end of the frame; asked for between frames, at the start of the next.
			if (Object.Alive(obj) && !PendingDestroy.Contains(obj)) PendingDestroy.Add(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (!Object.Alive(obj) || obj.m_Destroying) return;
			if (obj is GameObject go) DestroyGameObject(go);
			else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
			else if (obj is Component c) DestroyComponent(c);
			else
			{
				obj.m_Destroying = true;
				if (obj is ScriptableObject) { SendMessageTo(obj, "OnDisable", null, false); SendMessageTo(obj, "OnDestroy", null, false); }
				obj.m_Destroyed = true;
			}
		}

		static void DestroyGameObject(GameObject root)
		{
			List<GameObject> all = PreOrder(root);
			foreach (GameObject go in all) go.m_Destroying = true;
			foreach (GameObject go in all)
				foreach (Component c in go.m_Components.ToArray())
					if (c.m_EnabledState) Disable(c);
			foreach (GameObject go in all)
				foreach (Component c in go.m_Components.ToArray())
					if (c.m_Awoken && !c.m_Destroyed) SendMessageTo(c, "OnDestroy", null, false);
			foreach (GameObject go in all)
			{
				foreach (Component c in go.m_Components) Forget(c);
				go.m_Destroyed = true;
				Objects.Remove(go);
			}
			Transform p = root.m_Transform.m_Parent;
			if ((object)p != null) p.m_Children.Remove(root.m_Transform);
			root.m_Transform.m_Parent = null;
		}

		static void DestroyComponent(Component c)
		{
			c.m_Destroying = true;
			if (c.m_EnabledState) Disable(c);
			if (c.m_Awoken) SendMessageTo(c, "OnDestroy", null, false);
			Forget(c);
			c.m_GameObject.m_Components.Remove(c);
		}

		/// <summary>Takes a destroyed component out of the loop; its coroutines end here (also those started by its OnDisable/OnDestroy).</summary>
		static void Forget(Component c)
		{
			c.m_Destroyed = true;
			if (c is MonoBehaviour mb) { Behaviours.Remove(mb); StopCoroutines(mb, co => true); }
			else if (c is Animator a) Animators.Remove(a);
		}

		static void FlushDestroys()
		{
			for (int guard = 0; PendingDestroy.Count > 0 && guard < 100; guard++)
			{
				Object[] list = PendingDestroy.ToArray();
				PendingDestroy.Clear();
				foreach (Object o in list) DestroyNow(o);
			}
		}

		// ================= levels =================

		internal static int SceneIndex(string name)
		{
			for (int i = 0; i < Scenes.Count; i++) if (Scenes[i].Key == name) return i;
			return -1;
		}

		internal static void LoadLevel(string name)
		{
			if (SceneIndex(name) < 0)
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			if (InFrame) PendingLevel = name;
			else DoLoadLevel(name);
		}

		static void DoLoadLevel(string name)
		{
			int index = SceneIndex(name);
			if (index < 0) return;
			foreach (GameObject go in Objects.ToArray())
				if (!go.m_Destroyed && !go.m_IsAsset && (object)go.m_Transform.m_Parent == null && !go.m_DontDestroy) DestroyNow(go);
			LoadedLevelName = name;
			HoldDepth++;
			try { Scenes[index].Value(); }
			catch (Exception e) { Debug.LogException(e); }
			finally { HoldDepth--; }
			ReleaseHeld();
			SendToAll("OnLevelWasLoaded", index, true);
		}

		// ================= instantiate =================

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!Object.Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is GameObject go) return CloneGameObject(go, position, rotation, out _);
			if (original is Component comp)
			{
				CloneGameObject(comp.gameObject, position, rotation, out Dictionary<object, object> map);
				return (Object)map[comp];
			}
			return CloneAsset(original);
		}

		static GameObject CloneGameObject(GameObject src, Vector3? position, Quaternion? rotation, out Dictionary<object, object> map)
		{
			map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CloneStructure(src, null, map, pairs);
			foreach (var p in pairs)
			{
				CopyComponent(p.Key, p.Value, map);
			}
			foreach (var p in pairs) p.Value.EngineAfterClone();
			root.name = src.name + "(Clone)";
			Transform rt = root.m_Transform;
			rt.m_LocalScale = src.m_Transform.m_LocalScale;
			if (position.HasValue)
			{
				rt.m_LocalPosition = position.Value;
				rt.m_LocalRotation = rotation ?? Quaternion.identity;
			}
			else
			{
				rt.m_LocalPosition = src.m_Transform.position;
				rt.m_LocalRotation = src.m_Transform.rotation;
			}
			RefreshTree(root);
			return root;
		}

		static GameObject CloneStructure(GameObject src, Transform parent, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject go = new GameObject(src.name);
			map[src] = go;
			map[src.m_Transform] = go.m_Transform;
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.m_Tag = src.m_Tag;
			Transform t = go.m_Transform;
			t.m_LocalPosition = src.m_Transform.m_LocalPosition;
			t.m_LocalRotation = src.m_Transform.m_LocalRotation;
			t.m_LocalScale = src.m_Transform.m_LocalScale;
			if ((object)parent != null) { t.m_Parent = parent; parent.m_Children.Add(t); }
			foreach (Component c in src.m_Components)
			{
				if (c.m_Destroyed || c is Transform) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				Attach(go, copy);
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in src.m_Transform.m_Children)
				if (!child.m_Destroyed) CloneStructure(child.gameObject, t, map, pairs);
			return go;
		}

		static Object CloneAsset(Object original)
		{
			Type type = original.GetType();
			Object copy;
			if (IsEngineType(type))
			{
				copy = (Object)CloneShallow(original);
				copy.NewInstanceId();
				copy.m_Destroyed = false;
				copy.m_Destroying = false;
				CopyFields(original, copy, type, typeof(Object), new Dictionary<object, object>(ReferenceEqualityComparer.Instance), true);
			}
			else
			{
				copy = (Object)Activator.CreateInstance(type, true);
				CopyFields(original, copy, type, typeof(Object), new Dictionary<object, object>(ReferenceEqualityComparer.Instance), false);
			}
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static readonly MethodInfo s_MemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		static object CloneShallow(object o) { return s_MemberwiseClone.Invoke(o, null); }

		static bool IsEngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

		static void CopyComponent(Component src, Component dst, Dictionary<object, object> map)
		{
			Type type = src.GetType();
			if (src is Behaviour b) ((Behaviour)dst).m_EnabledFlag = b.m_EnabledFlag;
			Type stop = src is MonoBehaviour ? typeof(MonoBehaviour) : src is Behaviour ? typeof(Behaviour) : typeof(Component);
			CopyFields(src, dst, type, stop, map, IsEngineType(type));
		}

		/// <summary>Copies the fields declared from <paramref name="type"/> down to (not including) <paramref name="stop"/>.
		/// Engine types: all fields. Other types: what Unity serializes.</summary>
		static void CopyFields(object src, object dst, Type type, Type stop, Dictionary<object, object> map, bool engine)
		{
			for (Type t = type; t != null && t != stop && t != typeof(object); t = t.BaseType)
			{
				bool engineLevel = engine && IsEngineType(t);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsLiteral) continue;
					if (engineLevel)
					{
						f.SetValue(dst, CopyValue(f.GetValue(src), map));
						continue;
					}
					if (f.IsInitOnly || f.IsNotSerialized) continue;
					if (!f.IsPublic && f.GetCustomAttribute(typeof(SerializeField)) == null) continue;
					if (!IsSerializable(f.FieldType)) continue;
					f.SetValue(dst, CopyValue(f.GetValue(src), map));
				}
			}
		}

		static object Remap(object o, Dictionary<object, object> map)
		{
			return o != null && map.TryGetValue(o, out object clone) ? clone : o;
		}

		/// <summary>A new one-dimensional array or List with each element copied by <paramref name="copy"/>; false for anything else.</summary>
		static bool TryCopyList(object v, Func<object, object> copy, out object result)
		{
			if (v is Array a && a.Rank == 1)
			{
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(copy(a.GetValue(i)), i);
				result = n;
				return true;
			}
			Type t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) l.Add(copy(e));
				result = l;
				return true;
			}
			result = null;
			return false;
		}

		/// <summary>The field types whose values a clone copies: no nested objects of the game's own classes (none are serializable).</summary>
		static bool IsSerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
			if (typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsValueType && IsEngineType(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && IsElementSerializable(t.GetElementType());
			return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && IsElementSerializable(t.GetGenericArguments()[0]);
		}

		static bool IsElementSerializable(Type e)
		{
			return !e.IsArray && !(e.IsGenericType && e.GetGenericTypeDefinition() == typeof(List<>)) && IsSerializable(e);
		}

		/// <summary>Object references go to their clones, lists are copied, plain values stay.</summary>
		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v is Object) return Remap(v, map);
			if (v != null && TryCopyList(v, e => CopyValue(e, map), out object list)) return list;
			return v;
		}

		// ================= coroutines =================

		internal const int WaitNext = 0, WaitSeconds = 1, WaitEndOfFrame = 2, WaitChild = 3, WaitCustom = 4;

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			Coroutine co = new Coroutine { m_Owner = owner, m_Routine = routine, m_Method = method };
			if (!Object.Alive(owner) || owner.m_Destroying || owner.m_GameObject.m_IsAsset || !owner.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				co.m_Done = true;
				return co;
			}
			Coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			if (co.m_Done) return;
			bool more;
			try { more = co.m_Routine.MoveNext(); }
			catch (Exception e)
			{
				Debug.LogException(e);
				End(co, true);
				return;
			}
			if (co.m_Done) return;
			if (!more) { End(co, true); return; }
			SetWait(co, co.m_Routine.Current);
		}

		static void SetWait(Coroutine co, object y)
		{
			co.m_YieldFrame = Time.s_FrameCount;
			co.m_Wait = y;
			co.m_Kind = WaitNext;
			if (y is WaitForSeconds w) { co.m_Kind = WaitSeconds; co.m_ResumeAt = Time.s_Time + w.m_Seconds; }
			else if (y is WaitForEndOfFrame) co.m_Kind = WaitEndOfFrame;
			else if (y is WWW) co.m_Kind = WaitCustom;
			else if (y is Coroutine child) WaitFor(co, child);
			else if (y is IEnumerator nested) WaitFor(co, StartCoroutine(co.m_Owner, nested, null));
		}

		static void WaitFor(Coroutine co, Coroutine child)
		{
			co.m_Wait = child;
			if (child == null || child.m_Done) { co.m_Kind = WaitNext; return; }
			co.m_Kind = WaitChild;
			(child.m_Waiters ?? (child.m_Waiters = new List<Coroutine>())).Add(co);
		}

		static void End(Coroutine co, bool finished)
		{
			co.m_Done = true;
			Coroutines.Remove(co);
			if (!finished || co.m_Waiters == null) return;
			foreach (Coroutine w in co.m_Waiters.ToArray())
				if (!w.m_Done && w.m_Kind == WaitChild && ReferenceEquals(w.m_Wait, co)) Step(w);
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine co in Coroutines.ToArray())
				if (ReferenceEquals(co.m_Owner, owner) && !co.m_Done && which(co)) End(co, false);
		}

		static void RunCoroutines()
		{
			int frame = Time.s_FrameCount;
			foreach (Coroutine co in Coroutines.ToArray())
			{
				if (co.m_Done || co.m_YieldFrame >= frame) continue;
				if (!Object.Alive(co.m_Owner)) { End(co, false); continue; }
				switch (co.m_Kind)
				{
					case WaitNext: Step(co); break;
					case WaitSeconds: if (Time.s_Time >= co.m_ResumeAt - 1e-5) Step(co); break;
					case WaitCustom:
						bool wait;
						try { wait = ((WWW)co.m_Wait).keepWaiting; }
						catch (Exception e) { Debug.LogException(e); End(co, true); break; }
						if (!wait) Step(co);
						break;
				}
			}
		}

		static void RunEndOfFrame()
		{
			foreach (Coroutine co in Coroutines.ToArray())
			{
				if (co.m_Done || co.m_Kind != WaitEndOfFrame) continue;
				if (!Object.Alive(co.m_Owner)) { End(co, false); continue; }
				Step(co);
			}
		}

		// ================= the frame =================

		internal static void Frame(float deltaTime)
		{
			if (InFrame) throw new InvalidOperationException("EngineHost.Frame called during a frame");
			InFrame = true;
			try
			{
				Time.Advance(deltaTime);
				FlushDestroys();

				// Unity also sends FixedUpdate on its fixed timestep before Update. This frame
				// never sends FixedUpdate, so such methods never run in this stub.
				foreach (MonoBehaviour mb in Behaviours.ToArray())
				{
					if (mb.m_Destroyed || !mb.m_EnabledState || mb.m_Started) continue;
					mb.m_Started = true;
					SendMessageTo(mb, "Start", null, false);
				}
				foreach (MonoBehaviour mb in Behaviours.ToArray())
					if (!mb.m_Destroyed && mb.m_EnabledState && mb.m_Started) SendMessageTo(mb, "Update", null, false);

				RunCoroutines();

				foreach (Animator a in Animators.ToArray())
					if (!a.m_Destroyed && a.m_EnabledState) a.Tick(Time.deltaTime);

				foreach (MonoBehaviour mb in Behaviours.ToArray())
					if (!mb.m_Destroyed && mb.m_EnabledState && mb.m_Started) SendMessageTo(mb, "LateUpdate", null, false);

				RunEndOfFrame();

				FlushDestroys();
				for (int guard = 0; PendingLevel != null && guard < 10; guard++)
				{
					string level = PendingLevel;
					PendingLevel = null;
					DoLoadLevel(level);
					FlushDestroys();
				}
			}
			finally
			{
				InFrame = false;
				Input.EndFrame();
			}
		}

		internal static void Reset()
		{
			InFrame = false;
			HoldDepth = 0;
			AssetDepth = 0;
			Held.Clear();
			s_HeldSet.Clear();
			foreach (GameObject go in Objects.ToArray())
				if (!go.m_Destroyed && (object)go.m_Transform.m_Parent == null) DestroyNow(go);
			foreach (GameObject go in Objects.ToArray())
			{
				foreach (Component c in go.m_Components) c.m_Destroyed = true;
				go.m_Destroyed = true;
			}
			foreach (Coroutine co in Coroutines) co.m_Done = true;
			Objects.Clear();
			Behaviours.Clear();
			Animators.Clear();
			Coroutines.Clear();
			PendingDestroy.Clear();
			PendingLevel = null;
			Assets.Clear();
			Scenes.Clear();
			LoadedLevelName = string.Empty;
		}

		internal static T BuildAsset<T>(Func<T> build)
		{
			AssetDepth++;
			try { return build(); }
			finally { AssetDepth--; }
		}
	}
}
