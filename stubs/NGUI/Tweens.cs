// Stand-in for NGUI's tweens: UITweener, TweenAlpha, TweenPosition, TweenScale (only what src calls).
// A played tween advances with Time.deltaTime in Update, reaches its end value after its duration (after
// its delay), applies it, then runs its finished callback.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour {
	public float duration = 1f;
	public float delay;
	public int tweenGroup;
	float factor;
	float waited;
	bool forward = true;
	bool playing;
	Action onFinished;

	// Applies the value at f of the way from `from` to `to`.
	protected abstract void Sample(float f);

	public void SetOnFinished(Action del) { onFinished = del; }

	public void PlayForward() { Play(true); }

	public void Play(bool forward) {
		this.forward = forward;
		waited = 0f;
		playing = true;
	}

	public void ResetToBeginning() {
		factor = forward ? 0f : 1f;
		playing = false;
		Sample(factor);
	}

	void Update() {
		if(!playing) return;
		waited += Time.deltaTime;
		if(waited <= delay) return;
		float step = duration > 0f ? Math.Min(waited - delay, Time.deltaTime) / duration : 1f;
		factor = Mathf.Clamp01(factor + (forward ? step : -step));
		Sample(factor);
		if(factor == (forward ? 1f : 0f)) {
			playing = false;
			if(onFinished != null) onFinished();
		}
	}

	// The tween of type T on go (added if missing), set to play forward from its start over duration.
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener {
		T t = go.GetComponent<T>();
		t.duration = duration;
		t.delay = 0f;
		t.factor = 0f;
		t.Play(true);
		return t;
	}
}

// Tweens the alpha of the widgets and panel of its object.
public class TweenAlpha : UITweener {
	public float from = 1f;
	public float to = 1f;
	float own = 1f;

	public float value {
		get {
			foreach(UIRect r in GetComponents<UIRect>()) return r.alpha;
			return own;
		}
		set {
			own = value;
			foreach(UIRect r in GetComponents<UIRect>()) r.alpha = value;
		}
	}

	protected override void Sample(float f) { value = Mathf.Lerp(from, to, f); }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha) {
		TweenAlpha t = Begin<TweenAlpha>(go, duration);
		t.from = t.value;
		t.to = alpha;
		return t;
	}
}

public class TweenPosition : UITweener {
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float f) { transform.localPosition = Vector3.Lerp(from, to, f); }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos) {
		TweenPosition t = Begin<TweenPosition>(go, duration);
		t.from = go.transform.localPosition;
		t.to = pos;
		return t;
	}
}

public class TweenScale : UITweener {
	public Vector3 from = new Vector3(1f, 1f, 1f);
	public Vector3 to = new Vector3(1f, 1f, 1f);

	protected override void Sample(float f) { transform.localScale = Vector3.Lerp(from, to, f); }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale) {
		TweenScale t = Begin<TweenScale>(go, duration);
		t.from = go.transform.localScale;
		t.to = scale;
		return t;
	}
}
