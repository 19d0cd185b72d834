// Stand-in for the Unity engine's player loop: the scene table, frames, lifecycle messages and the filling
// of serialized fields that scene files would set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Component> toFill = new List<Component>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Call> invokes = new List<Call>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static int building, frameCount, pendingLevel = -1;
		internal static bool makingAsset;
		internal static float time;
		internal static AsyncOperation pendingOp;

		// Set by Application.Quit; the start ends when it sees it.
		public static bool quit { get; internal set; }

		internal class Call { internal MonoBehaviour owner; internal string method; internal float at; }

		public static void RegisterScene(int id, Action build) { scenes[id] = build; }
		public static void KeyDown(KeyCode k) { keys.Add(k); }
		// The root objects of the scene, kept ones included (for the start's console).
		public static GameObject[] Roots() { return roots.ToArray(); }

		public static void Frame() {
			if(pendingLevel >= 0) LoadLevel();
			frameCount++;
			time += Time.deltaTime;
			foreach(Behaviour b in Live()) if(!b.started && b.enabledCalled) { b.started = true; Send(b, "Start"); }
			Message("Update");
			foreach(Call c in invokes.ToArray()) if(c.at <= time && invokes.Remove(c)) Send(c.owner, c.method);
			foreach(Coroutine co in coroutines.ToArray()) if(!co.done && !co.endOfFrame && co.ready()) co.Step();
			Message("LateUpdate");
			foreach(Coroutine co in coroutines.ToArray()) if(!co.done && co.endOfFrame) co.Step();
			foreach(Object o in destroyQueue.ToArray()) Object.DestroyImmediate(o);
			destroyQueue.Clear();
			if(pendingLevel >= 0) LoadLevel();
			keys.Clear();
		}

		public static void Reset() {
			foreach(GameObject go in roots.ToArray()) go.DestroyNow();
			roots.Clear(); toFill.Clear(); destroyQueue.Clear(); coroutines.Clear(); invokes.Clear(); keys.Clear();
			building = 0;
			makingAsset = quit = false;
			pendingLevel = -1;
			pendingOp = null;
			Resources.cache.Clear();
		}

		// Removes every root not kept by DontDestroyOnLoad, builds the scene with every field set, then runs
		// Awake/OnEnable and sends OnLevelWasLoaded.
		static void LoadLevel() {
			int n = pendingLevel;
			AsyncOperation op = pendingOp;
			pendingLevel = -1;
			pendingOp = null;
			foreach(GameObject go in roots.ToArray()) if(!go.keep) go.DestroyNow();
			building++;
			try {
				if(scenes.TryGetValue(n, out Action build)) build();
				else Debug.LogError("Level " + n + " couldn't be loaded: it is not registered.");
				while(toFill.Count > 0) {
					Component c = toFill[0];
					toFill.RemoveAt(0);
					if(!c.destroyed) Fill(c);
				}
			} catch(Exception e) {
				Debug.LogError(e.ToString());
			} finally {
				building--;
			}
			foreach(GameObject go in roots.ToArray()) Refresh(go);
			Message("OnLevelWasLoaded", n);
			if(op != null) op.isDone = true;
		}

		internal static IEnumerable<GameObject> AllObjects() {
			List<GameObject> all = new List<GameObject>();
			foreach(GameObject go in roots) Collect(go, all);
			return all;
		}
		static void Collect(GameObject go, List<GameObject> all) {
			if(go.destroyed) return;
			all.Add(go);
			foreach(Transform t in go.transform.children) Collect(t.gameObject, all);
		}
		static List<Behaviour> Live() {
			List<Behaviour> list = new List<Behaviour>();
			foreach(GameObject go in AllObjects()) if(go.live) foreach(Component c in go.components) if(c is Behaviour b) list.Add(b);
			return list;
		}
		static void Message(string method, params object[] args) {
			foreach(Behaviour b in Live()) if(b.started || method == "OnLevelWasLoaded") if(b.enabledCalled && !b.destroyed) Send(b, method, args);
		}

		// Brings the behaviours of go and its children in line with their state: Awake once the object is
		// active, OnEnable/OnDisable as they turn on and off; coroutines end when the object is deactivated.
		internal static void Refresh(GameObject go) {
			if(building > 0 || go.destroyed) return;
			foreach(Component c in go.components.ToArray()) {
				if(!(c is Behaviour b) || b.destroyed) continue;
				if(go.live && !b.awoken) { b.awoken = true; Send(b, "Awake"); }
				bool on = go.live && b.on && b.awoken && !b.destroyed;
				if(on && !b.enabledCalled) { b.enabledCalled = true; Send(b, "OnEnable"); }
				else if(!on && b.enabledCalled) { b.enabledCalled = false; Send(b, "OnDisable"); }
				if(!go.live) coroutines.RemoveAll(co => co.owner == b);
			}
			foreach(Transform t in go.transform.children.ToArray()) Refresh(t.gameObject);
		}

		// A private or public method of the script or its bases, as Unity finds its messages.
		internal static MethodInfo Method(Type t, string name) {
			if(methods.TryGetValue((t, name), out MethodInfo m)) return m;
			for(Type k = t; k != typeof(MonoBehaviour) && k != typeof(Behaviour) && m == null; k = k.BaseType)
				foreach(MethodInfo mi in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if(mi.Name == name) { m = mi; break; }
			return methods[(t, name)] = m;
		}

		// Calls a message if the script has it; an exception is logged, as Unity does, and play goes on.
		internal static void Send(Behaviour b, string name, params object[] args) {
			MethodInfo m = Method(b.GetType(), name);
			if(m == null) return;
			try {
				object r = m.Invoke(b, m.GetParameters().Length == args.Length ? args : null);
				if(r is IEnumerator e && b is MonoBehaviour mb) mb.StartCoroutine(e);
			} catch(Exception e) {
				Debug.LogError(((e as TargetInvocationException)?.InnerException ?? e).ToString());
			}
		}

		// What a scene file would set: each null serialized field (public or [SerializeField]) of a project
		// script holding a GameObject or Component, or null element of such an array, gets a child object
		// named after the field (an existing child of that name is reused); a field of a project
		// MonoBehaviour type takes the scene's existing object of that type where there is one.
		internal static void Fill(Component c) {
			if(c.GetType().Assembly == typeof(Engine).Assembly) return;
			for(Type k = c.GetType(); k != typeof(MonoBehaviour) && k != typeof(Component) && k != null; k = k.BaseType)
				foreach(FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if(f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly || (!f.IsPublic && !f.IsDefined(typeof(SerializeField)))) continue;
					Type ft = f.FieldType;
					if(IsRef(ft)) {
						if((Object)f.GetValue(c) == null) f.SetValue(c, Make(c, f.Name, ft));
					} else if(ft.IsArray && IsRef(ft.GetElementType())) {
						Array a = (Array)f.GetValue(c) ?? Array.CreateInstance(ft.GetElementType(), 0);
						for(int i = 0; i < a.Length; i++) if((Object)a.GetValue(i) == null) a.SetValue(Make(c, f.Name + i, ft.GetElementType()), i);
						f.SetValue(c, a);
					}
				}
		}
		static bool IsRef(Type t) { return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t); }
		static Object Make(Component owner, string name, Type t) {
			if(typeof(MonoBehaviour).IsAssignableFrom(t) && t.Assembly != typeof(Engine).Assembly)
				foreach(GameObject go in AllObjects()) foreach(Component c in go.components) if(t.IsInstanceOfType(c)) return c;
			Transform child = owner.transform.children.Find(ch => ch.name == name);
			if(child == null) {
				child = new GameObject(name).transform;
				child.parent = owner.transform;
			}
			if(t == typeof(GameObject)) return child.gameObject;
			return child.gameObject.GetComponent(t);
		}
	}
}
