// The phone's touch screen as text commands (see Run). Tests use it as the player does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static partial class Phone {
	// Runs one command line and returns what it prints, or null when its object or component is not
	// (yet) on the screen.
	//   tap PATH               a touch on the object at PATH (root/child/...): OnClick on its components
	//                          (a UIButton runs its onClick delegates)
	//   call [PATH/]Type.Method ARGS  Method on the active component of Type (at or below PATH), ARGS
	//                          converted to its parameters
	//   type PATH TEXT         TEXT typed into the UIInput at PATH
	//   show                   every active UILabel and UIInput: PATH: text
	//   back                   the back key
	// An exception in the game's code is logged, as Unity does, and play goes on.
	public static string Run(string line) {
		try {
			return Exec(line);
		} catch(Exception e) {
			Debug.LogError((e is TargetInvocationException ? e.InnerException : e).ToString());
			return "error in " + line;
		}
	}

	static string Exec(string line) {
		string[] w = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string rest = w.Length > 1 ? w[1] : "";
		switch(w.Length > 0 ? w[0] : "") {
		case "tap": {
			GameObject go = Find(rest);
			if(go == null) return null;
			foreach(MonoBehaviour m in go.GetComponentsInChildren<MonoBehaviour>().Where(m => m.gameObject == go).ToArray()) {
				MethodInfo click = m.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				if(click != null) click.Invoke(m, null);
			}
			return "tapped " + rest;
		}
		case "type": {
			string[] pt = rest.Split(' ', 2);
			GameObject go = Find(pt[0]);
			if(go == null) return null;
			go.GetComponent<UIInput>().value = pt.Length > 1 ? pt[1] : "";
			return "typed into " + pt[0];
		}
		case "call": {
			string[] mt = rest.Split(' ', 2);
			int slash = mt[0].LastIndexOf('/'), dot = mt[0].LastIndexOf('.');
			if(dot < slash) return "usage: call [PATH/]Type.Method [args]";
			Type type = TypeOf(mt[0].Substring(slash + 1, dot - slash - 1));
			if(type == null) return "no type " + mt[0].Substring(slash + 1, dot - slash - 1);
			GameObject at = slash < 0 ? null : Find(mt[0].Substring(0, slash));
			if(slash >= 0 && at == null) return null;
			Component c = (at == null ? All() : at.GetComponentsInChildren<Component>()).FirstOrDefault(x => type.IsInstanceOfType(x));
			if(c == null) return null;
			string[] args = mt.Length > 1 ? mt[1].Split(' ', StringSplitOptions.RemoveEmptyEntries) : new string[0];
			foreach(MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(m => m.Name == mt[0].Substring(dot + 1))) {
				ParameterInfo[] ps = m.GetParameters();
				string[] a = ps.Length == 1 && (ps[0].ParameterType == typeof(string) || ps[0].ParameterType == typeof(GameObject)) && mt.Length > 1 ? new[] { mt[1] } : args;
				if(ps.Length != a.Length) continue;
				object[] v = new object[a.Length];
				try {
					for(int i = 0; i < a.Length; i++) v[i] = Arg(a[i], ps[i].ParameterType);
				} catch(Exception) { continue; }
				object r = m.Invoke(c, v);
				return m.ReturnType == typeof(void) ? "called " + mt[0] : mt[0] + " = " + r;
			}
			return "no method " + rest;
		}
		case "show": {
			StringBuilder sb = new StringBuilder();
			foreach(Component c in All()) {
				if(c is UILabel l && l.text.Length > 0) sb.AppendLine(PathOf(c.transform) + ": " + l.text.Replace("\n", "\\n"));
				else if(c is UIInput i) sb.AppendLine(PathOf(c.transform) + " [input]: " + i.value);
			}
			return sb.ToString().TrimEnd();
		}
		case "back":
			Engine.KeyDown(KeyCode.Escape);
			return "back";
		default:
			return "commands: tap PATH | call [PATH/]Type.Method [args] | type PATH text | show | back | quit";
		}
	}

	static object Arg(string s, Type t) {
		if(t == typeof(string)) return s;
		if(t.IsEnum) return Enum.Parse(t, s, true);
		if(t == typeof(GameObject)) return Find(s) ?? throw new ArgumentException(s);
		return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
	}

	// The active components of the scene and the kept objects.
	static IEnumerable<Component> All() {
		return Engine.Roots().SelectMany(r => r.GetComponentsInChildren<Component>());
	}

	// The active object at a path from a root, without making one.
	static GameObject Find(string path) {
		string[] steps = path.Split('/');
		foreach(GameObject r in Engine.Roots().Where(r => r.name == steps[0] && r.activeInHierarchy)) {
			Transform t = r.transform;
			for(int s = 1; s < steps.Length && t != null; s++) {
				Transform next = null;
				for(int i = 0; i < t.childCount && next == null; i++)
					if(t.GetChild(i).name == steps[s] && t.GetChild(i).gameObject.activeSelf) next = t.GetChild(i);
				t = next;
			}
			if(t != null) return t.gameObject;
		}
		return null;
	}

	static string PathOf(Transform t) {
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}
}
