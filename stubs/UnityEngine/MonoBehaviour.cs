// Stand-in for the Unity engine: Behaviour, MonoBehaviour (messages found by reflection), coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Behaviour : Component {
		internal bool on = true, awoken, enabledCalled, started;

		public bool enabled {
			get { return on; }
			set { if(on == value) return; on = value; Engine.Refresh(gameObject); }
		}

		internal override void Teardown() {
			if(enabledCalled) { enabledCalled = false; Engine.Send(this, "OnDisable"); }
			if(awoken) Engine.Send(this, "OnDestroy");
			Engine.coroutines.RemoveAll(c => c.owner == this);
			Engine.invokes.RemoveAll(i => i.owner == this);
		}
	}

	public class MonoBehaviour : Behaviour {
		// Runs the coroutine at once up to its first yield; a coroutine ends when its object is deactivated.
		public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value) {
			MethodInfo m = Engine.Method(GetType(), methodName);
			if(m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return Begin((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }), methodName);
		}
		Coroutine Begin(IEnumerator routine, string methodName) {
			if(!gameObject.live) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = this, methodName = methodName };
			co.stack.Push(routine);
			Engine.coroutines.Add(co);
			co.Step();
			return co;
		}
		public void StopCoroutine(string methodName) {
			foreach(Coroutine c in Engine.coroutines.FindAll(c => c.owner == this && c.methodName == methodName)) c.Stop();
		}

		public void Invoke(string methodName, float time) {
			Engine.invokes.Add(new Engine.Call { owner = this, method = methodName, at = Time.time + time });
		}
		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
	}

	public class YieldInstruction {
	}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal string methodName;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal Func<bool> ready;
		internal bool endOfFrame, done;

		internal void Stop() { done = true; Engine.coroutines.Remove(this); }

		// Runs until the next yield that waits; a yielded IEnumerator runs nested.
		internal void Step() {
			ready = null;
			endOfFrame = false;
			while(!done) {
				object cur;
				try {
					if(!stack.Peek().MoveNext()) {
						stack.Pop();
						if(stack.Count == 0) Stop();
						continue;
					}
					cur = stack.Peek().Current;
				} catch(Exception e) {
					Stop();
					Debug.LogError(e.ToString());
					return;
				}
				if(cur is IEnumerator inner) { stack.Push(inner); continue; }
				int frame = Engine.frameCount;
				if(cur is WaitForSeconds w) { float at = Time.time + w.seconds; ready = () => Time.time >= at; }
				else if(cur is WaitForEndOfFrame) endOfFrame = true;
				else if(cur is WWW www) ready = () => www.isDone;
				else if(cur is AsyncOperation op) ready = () => op.isDone;
				else if(cur is Coroutine other) ready = () => other.done;
				else ready = () => Engine.frameCount > frame;
				return;
			}
		}
	}

	public sealed class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction {
	}
}
