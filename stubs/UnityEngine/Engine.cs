// Stand-in for Unity's player loop (not a Unity type): keeps the scene's objects, runs Unity's life cycle
// (Awake, OnEnable, Start, FixedUpdate, physics, Update, coroutines, Invoke, animators, LateUpdate) in fixed
// frames of 0.02 s, destroys objects and loads the scenes the host builds.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 0.02f;
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		static readonly List<KeyValuePair<string, bool>> pendingLoads = new List<KeyValuePair<string, bool>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int loading;
		internal static bool buildingAsset;

		// The host builds the named scene's objects here (Application.LoadLevel / LoadLevelAdditive).
		public static Action<string> SceneBuilder;

		public static IEnumerable<GameObject> SceneObjects() { return objects.ToArray(); }

		// Objects made inside BuildScene are woken together when it ends, after their fields are set,
		// as a scene file's objects are. Objects made inside BuildAsset are prefabs: they never run.
		public static void BuildScene(Action build)
		{
			int first = objects.Count;
			loading++;
			try { build(); }
			finally { loading--; }
			if (loading == 0) Wake(objects.GetRange(first, objects.Count - first));
		}

		public static GameObject BuildAsset(Func<GameObject> build)
		{
			bool was = buildingAsset;
			buildingAsset = true;
			loading++;
			try { return build(); }
			finally { loading--; buildingAsset = was; }
		}

		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) DestroyNow(go);
			objects.Clear();
			pendingDestroy.Clear();
			pendingLoads.Clear();
			Time.Reset();
			Input.Reset();
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void Instantiated(GameObject root)
		{
			if (loading > 0) return;
			List<GameObject> list = new List<GameObject>();
			foreach (Transform t in root.GetComponentsInChildren<Transform>(true)) list.Add(t.gameObject);
			Wake(list);
		}

		static void Wake(List<GameObject> list)
		{
			foreach (GameObject go in list)
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour mb) Awaken(mb);
		}

		static void Awaken(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake");
			}
			if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
		}

		internal static void ComponentAdded(Component c)
		{
			if (loading > 0 || c.gameObject.isAsset || !(c is MonoBehaviour mb)) return;
			if (c.gameObject.activeInHierarchy) Awaken(mb);
		}

		internal static void ActivationChanged(GameObject go, bool active)
		{
			if (loading > 0 || go.isAsset) return;
			foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
			{
				GameObject g = t.gameObject;
				if (g != go && !g.activeSelf) continue;
				foreach (Component c in g.components.ToArray())
				{
					if (!(c is MonoBehaviour mb)) continue;
					if (active) Awaken(mb);
					else
					{
						if (mb.enabled && mb.awoken) Call(mb, "OnDisable");
						mb.StopAllCoroutines();
					}
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (loading > 0 || b.gameObject.isAsset || !(b is MonoBehaviour mb) || !b.gameObject.activeInHierarchy) return;
			if (b.enabled) Awaken(mb);
			else Call(mb, "OnDisable");
		}

		internal static void ScheduleDestroy(Object obj, float delay) { pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is MonoBehaviour mb && mb.enabled && mb.awoken) Call(mb, "OnDisable");
				foreach (Component c in go.components)
				{
					if (c is MonoBehaviour mb)
					{
						if (mb.awoken) Call(mb, "OnDestroy");
						mb.StopAllCoroutines();
						mb.CancelInvoke();
					}
					c.destroyed = true;
				}
				go.transform.SetParentKeepLocal(null);
				go.destroyed = true;
				objects.Remove(go);
			}
			else if (obj is Component comp && !(comp is Transform))
			{
				if (comp is MonoBehaviour mb)
				{
					if (mb.enabled && mb.awoken && comp.gameObject.activeInHierarchy) Call(mb, "OnDisable");
					if (mb.awoken) Call(mb, "OnDestroy");
					mb.StopAllCoroutines();
					mb.CancelInvoke();
				}
				comp.gameObject.components.Remove(comp);
				comp.destroyed = true;
			}
			else obj.destroyed = true;
		}

		internal static void LoadLevel(string name, bool additive) { pendingLoads.Add(new KeyValuePair<string, bool>(name, additive)); }

		// One frame of the player loop.
		public static void Frame()
		{
			List<MonoBehaviour> scripts = Running();
			foreach (MonoBehaviour mb in scripts)
				if (!mb.started && Runs(mb))
				{
					mb.started = true;
					object r = CallReturning(mb, "Start", null);
					if (r is IEnumerator e && Runs(mb)) mb.StartCoroutine(e);
				}
			// Runs one FixedUpdate and one physics step of 0.02 s times Time.timeScale every
			// frame; at other time scales Unity instead changes how many fixed-length steps run.
			ForEach(Running(), "FixedUpdate");
			Physics.Simulate(FrameTime * Time.timeScale);
			ForEach(Running(), "Update");
			foreach (MonoBehaviour mb in Running()) RunInvokes(mb);
			foreach (MonoBehaviour mb in ActiveScripts()) RunCoroutines(mb);
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is Animator a && a.enabled) a.Advance(Time.deltaTime);
			ForEach(Running(), "LateUpdate");
			Time.Advance();
			for (int i = 0; i < pendingDestroy.Count; i++)
				if (pendingDestroy[i].Value <= Time.time - Time.deltaTime + 1e-5f)
				{
					Object o = pendingDestroy[i].Key;
					pendingDestroy.RemoveAt(i--);
					DestroyNow(o);
				}
			while (pendingLoads.Count > 0)
			{
				KeyValuePair<string, bool> load = pendingLoads[0];
				pendingLoads.RemoveAt(0);
				if (!load.Value)
					foreach (GameObject go in objects.ToArray())
						if (go.transform.parent == null && !go.transform.root.gameObject.keepOnLoad) DestroyNow(go);
				Application.loadedLevelName = load.Key;
				BuildScene(() => SceneBuilder?.Invoke(load.Key));
				// Calls OnLevelWasLoaded with 0 as the level, where Unity passes the loaded
				// scene's build index.
				if (!load.Value)
					foreach (GameObject go in objects.ToArray())
						if (go.activeInHierarchy)
							foreach (Component c in go.components.ToArray())
								if (c is MonoBehaviour mb) CallByName(mb, "OnLevelWasLoaded", 0);
			}
		}

		static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

		static List<MonoBehaviour> ActiveScripts()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is MonoBehaviour mb && mb.awoken) list.Add(mb);
			return list;
		}

		static List<MonoBehaviour> Running() { return ActiveScripts().FindAll(Runs); }

		// Update calls reach a script once its Start has run.
		static void ForEach(List<MonoBehaviour> scripts, string method)
		{
			foreach (MonoBehaviour mb in scripts)
				if (mb.started && Runs(mb)) Call(mb, method);
		}

		static void RunInvokes(MonoBehaviour mb)
		{
			for (int i = 0; i < mb.invokes.Count; i++)
				if (mb.invokes[i].Value <= Time.time + 1e-5f)
				{
					string m = mb.invokes[i].Key;
					mb.invokes.RemoveAt(i--);
					Call(mb, m);
					if (!Runs(mb)) return;
				}
		}

		static void RunCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine co in mb.coroutines.ToArray())
			{
				if (co.done || !mb.gameObject.activeInHierarchy || co.steppedFrame == Time.frameCount) continue;
				if (co.waitFor != null && !co.waitFor.done) continue;
				if (co.waitUntil >= 0 && Time.time + 1e-5f < co.waitUntil) continue;
				Step(co);
			}
			mb.coroutines.RemoveAll(c => c.done);
		}

		// Runs a coroutine until its next yield and records what it waits for.
		internal static void Step(Coroutine co)
		{
			co.steppedFrame = Time.frameCount;
			co.waitFor = null;
			co.waitUntil = -1f;
			while (!co.done && co.stack.Count > 0)
			{
				IEnumerator e = co.stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); co.done = true; break; }
				if (co.done) break;
				if (!more) { co.stack.Pop(); continue; }
				object y = e.Current;
				// Only WaitForSeconds, a Coroutine and a nested enumerator are told apart. Every
				// other yielded object, such as a WaitForEndOfFrame, just waits for the next
				// frame's coroutine pass, where Unity keeps each instruction's own timing.
				if (y is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
				else if (y is Coroutine c) { if (!c.done) co.waitFor = c; else continue; }
				else if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				return;
			}
			co.done = true;
			co.owner.coroutines.Remove(co);
		}

		static MethodInfo Find(Type type, string method)
		{
			string key = type.FullName + "." + method;
			if (methods.TryGetValue(key, out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == method && mi.GetParameters().Length <= 1 && (m == null || mi.GetParameters().Length < m.GetParameters().Length)) m = mi;
			methods[key] = m;
			return m;
		}

		static void Call(MonoBehaviour mb, string method) { CallReturning(mb, method, null); }

		internal static bool CallByName(MonoBehaviour mb, string method, object arg)
		{
			if (Find(mb.GetType(), method) == null) return false;
			object r = CallReturning(mb, method, arg);
			if (r is IEnumerator e && mb.gameObject.activeInHierarchy) mb.StartCoroutine(e);
			return true;
		}

		internal static object CallReturning(MonoBehaviour mb, string method, object arg)
		{
			MethodInfo m = Find(mb.GetType(), method);
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new object[] { Convert(arg, ps[0].ParameterType) };
			try { return m.Invoke(mb, args); }
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); return null; }
		}

		static object Convert(object arg, Type type)
		{
			if (arg == null || type.IsInstanceOfType(arg)) return arg ?? (type.IsValueType ? Activator.CreateInstance(type) : null);
			if (type.IsEnum) return Enum.ToObject(type, arg);
			return System.Convert.ChangeType(arg, type);
		}
	}
}
