// Stand-in for the Unity engine: GameObject, Component and Transform (the object hierarchy).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool keep, asset;
		bool self = true;
		public int layer;

		public GameObject(string name) {
			this.name = name;
			asset = Engine.makingAsset;
			AddRaw(typeof(Transform));
			if(!asset) Engine.roots.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy { get { return self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		// Whether its scripts run: active, in the scene (not a loaded asset) and not destroyed.
		internal bool live { get { return !destroyed && activeInHierarchy && !transform.root.gameObject.asset; } }

		public void SetActive(bool value) {
			if(self == value) return;
			self = value;
			Engine.Refresh(this);
		}

		internal Component AddRaw(Type t) {
			Component c = (Component)Activator.CreateInstance(t);
			c.owner = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type t) {
			Component c = AddRaw(t);
			if(Engine.building > 0) Engine.toFill.Add(c);
			else { Engine.Fill(c); Engine.Refresh(this); }
			return c;
		}

		// As the stand-in has no scene files, a concrete component that is asked for and missing is added.
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type t) {
			foreach(Component c in components) if(t.IsInstanceOfType(c)) return c;
			if(t.IsAbstract || !typeof(Component).IsAssignableFrom(t)) return null;
			// Unity's GetComponent returns null for a missing component. Here a missing concrete
			// Component type is added and returned, while an abstract type, an interface or a
			// non-Component type still gives null.
			return AddComponent(t);
		}

		public T[] GetComponents<T>() { return components.FindAll(c => c is T).ConvertAll(c => (T)(object)c).ToArray(); }

		// Only active objects are searched, as in Unity.
		public T[] GetComponentsInChildren<T>() {
			List<T> found = new List<T>();
			Collect(this, found);
			return found.ToArray();
		}
		static void Collect<T>(GameObject go, List<T> found) {
			if(!go.activeInHierarchy) return;
			foreach(Component c in go.components) if(c is T t) found.Add(t);
			foreach(Transform ch in go.transform.children) Collect(ch.gameObject, found);
		}

		// Finds an active object by name, or by a path from a root ("a/b/c"); creates it when there is none.
		public static GameObject Find(string name) {
			// Unity's GameObject.Find returns null when nothing matches. Here the root and any
			// missing children on the path are created instead.
			string[] parts = name.Trim('/').Split('/');
			foreach(GameObject go in Engine.AllObjects()) {
				if(go.name != parts[parts.Length - 1] || !go.activeInHierarchy) continue;
				Transform t = go.transform;
				bool ok = true;
				for(int i = parts.Length - 2; i >= 0 && ok; i--) { t = t.parent; ok = t != null && t.name == parts[i]; }
				if(ok && (parts.Length == 1 || t.parent == null)) return go;
			}
			GameObject root = null;
			foreach(GameObject r in Engine.roots) if(r.name == parts[0] && !r.destroyed) { root = r; break; }
			if(root == null) root = new GameObject(parts[0]);
			return parts.Length == 1 ? root : root.transform.FindChild(string.Join("/", parts, 1, parts.Length - 1)).gameObject;
		}

		internal void RemoveComponent(Component c) {
			// Unity refuses to destroy a Transform by itself. Here removing it destroys the whole
			// object.
			if(c is Transform) { DestroyNow(); return; }
			c.Teardown();
			components.Remove(c);
			c.destroyed = true;
		}

		internal void DestroyNow() {
			if(destroyed) return;
			Teardown();
			transform.Detach();
		}
		void Teardown() {
			foreach(Transform ch in transform.children.ToArray()) ch.gameObject.Teardown();
			foreach(Component c in components.ToArray()) { c.Teardown(); c.destroyed = true; }
			destroyed = true;
		}

		internal GameObject Clone() {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			Engine.building++;
			GameObject copy = CloneTree(map);
			Engine.building--;
			foreach(KeyValuePair<Object, Object> p in map) if(p.Key is Component c) CopyFields(c, p.Value, map);
			copy.name = name + "(Clone)";
			Engine.Refresh(copy);
			return copy;
		}
		GameObject CloneTree(Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(name) { layer = layer, self = self };
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localScale = transform.localScale;
			for(int i = 1; i < components.Count; i++) {
				Component c = copy.AddRaw(components[i].GetType());
				if(c is Behaviour b) b.on = ((Behaviour)components[i]).on;
				map[components[i]] = c;
			}
			foreach(Transform ch in transform.children) ch.gameObject.CloneTree(map).transform.parent = copy.transform;
			return copy;
		}
	}

	public class Component : Object {
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public Camera camera { get { return owner.GetComponent<Camera>(); } }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
		internal virtual void Teardown() { }
	}

	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		Transform up;
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		internal void Detach() {
			if(up != null) up.children.Remove(this); else Engine.roots.Remove(gameObject);
			up = null;
		}
		public Transform parent {
			get { return up; }
			set {
				if(up == value) return;
				Detach();
				up = value;
				if(up != null) up.children.Add(this); else if(!gameObject.destroyed && !gameObject.asset) Engine.roots.Add(gameObject);
				Engine.Refresh(gameObject);
			}
		}
		internal Transform root { get { return up == null ? this : up.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int i) { return children[i]; }

		internal Vector3 lossyScale {
			get {
				if(up == null) return localScale;
				Vector3 p = up.lossyScale;
				return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
			}
		}
		public Vector3 position {
			get {
				if(up == null) return localPosition;
				// Unlike Unity, rotation plays no part. A parent at (1,0,0) with lossy scale
				// (2,2,2) puts a localPosition of (3,0,0) at (7,0,0).
				Vector3 s = up.lossyScale;
				return up.position + new Vector3(s.x * localPosition.x, s.y * localPosition.y, s.z * localPosition.z);
			}
			set {
				if(up == null) { localPosition = value; return; }
				Vector3 s = up.lossyScale, d = value - up.position;
				localPosition = new Vector3(s.x == 0f ? 0f : d.x / s.x, s.y == 0f ? 0f : d.y / s.y, s.z == 0f ? 0f : d.z / s.z);
			}
		}

		// Finds a child by name or path ("a/b"); as the stand-in has no scene files, a missing child is created.
		public Transform Find(string path) {
			Transform t = this;
			foreach(string part in path.Split('/')) {
				Transform next = t.children.Find(c => c.name == part);
				// List rows are named by their index at run time, not placed in the scene: a missing one is null.
				if(next == null && int.TryParse(part, out int row)) return null;
				// Unity's Transform.Find returns null for any missing child. Here only a numeric
				// part does.
				if(next == null) {
					next = new GameObject(part).transform;
					next.parent = t;
				}
				t = next;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }
	}
}
