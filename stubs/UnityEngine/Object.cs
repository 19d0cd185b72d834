// Stand-in for the Unity engine: UnityEngine.Object (names, destruction, Instantiate, lookup).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		string objName;
		internal bool destroyed;

		public virtual string name { get { return objName; } set { objName = value; } }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b) {
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			if(an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		// Destroy takes effect at the end of the frame; DestroyImmediate at once.
		public static void Destroy(Object o) { if(o != null) Engine.destroyQueue.Add(o); }
		public static void DestroyImmediate(Object o) {
			if(o == null) return;
			if(o is GameObject go) go.DestroyNow();
			else if(o is Component c) c.gameObject.RemoveComponent(c);
			else o.destroyed = true;
		}
		public static void DontDestroyOnLoad(Object o) {
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			if(go != null) go.transform.root.gameObject.keep = true;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type t) {
			foreach(GameObject go in Engine.AllObjects())
				if(go.activeInHierarchy) foreach(Component c in go.components) if(t.IsInstanceOfType(c)) return c;
			return null;
		}

		// A copy of the object and its components (with their field values) and children; references
		// inside the copied hierarchy point at the copies. A copied scene object becomes a root.
		public static Object Instantiate(Object original) {
			if(original is GameObject go) return go.Clone();
			if(original is Component c) return c.gameObject.Clone().components[c.gameObject.components.IndexOf(c)];
			Object o = (Object)Activator.CreateInstance(original.GetType());
			CopyFields(original, o, null);
			return o;
		}

		internal static void CopyFields(object from, object to, Dictionary<Object, Object> map) {
			for(Type t = from.GetType(); t != typeof(Object) && t != typeof(object); t = t.BaseType) {
				if(t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Transform)) continue;
				foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(to, CopyValue(f.GetValue(from), map));
			}
		}

		static object CopyValue(object v, Dictionary<Object, Object> map) {
			if(v is Object u) return map != null && map.TryGetValue(u, out Object m) ? m : u;
			if(v is Array a) {
				Array n = (Array)a.Clone();
				for(int i = 0; i < n.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
				return n;
			}
			if(v is IList l && v.GetType().IsGenericType) {
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach(object e in l) n.Add(CopyValue(e, map));
				return n;
			}
			return v;
		}
	}
}
