// Stand-in for NGUI's layout helpers: UIGrid, UIScrollView, UICenterOnChild, NGUITools (only what src calls).
using System;
using UnityEngine;

// Lays out its active children in rows of maxPerLine (0: one row), cellWidth apart, rows cellHeight apart downwards.
public class UIGrid : MonoBehaviour {
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public int maxPerLine;

	public void Reposition() { Place(null); }

	public void AddChild(Transform t) {
		t.parent = transform;
		Reposition();
	}

	// The child leaves the layout; the others close up.
	public void RemoveChild(Transform t) { Place(t); }

	void Place(Transform skip) {
		int i = 0;
		for(int c = 0; c < transform.childCount; c++) {
			Transform t = transform.GetChild(c);
			if(t == skip || !t.gameObject.activeSelf) continue;
			int x = maxPerLine > 0 ? i % maxPerLine : i;
			int y = maxPerLine > 0 ? i / maxPerLine : 0;
			t.localPosition = new Vector3(x * cellWidth, -y * cellHeight, t.localPosition.z);
			i++;
		}
	}
}

// Scrolling moves the view's object and shifts its panel's clip the other way, so the content seems to move.
public class UIScrollView : MonoBehaviour {
	Vector3 moved;

	public void MoveRelative(Vector3 relative) {
		moved = moved + relative;
		transform.localPosition = transform.localPosition + relative;
		UIPanel panel = GetComponent<UIPanel>();
		panel.clipOffset = panel.clipOffset - relative;
	}

	// Back to where it was before any scrolling.
	public void ResetPosition() { MoveRelative(new Vector3(0f, 0f, 0f) - moved); }

	// There are no scrollbars to update.
	public void UpdateScrollbars(bool recalculateBounds) { }
}

// Centres the scroll view on a child; nothing moves over time here, so it is done at once.
public class UICenterOnChild : MonoBehaviour {
	public Action onFinished;

	public void Recenter() {
		if(onFinished != null) onFinished();
	}
}

public static class NGUITools {
	public static void SetActive(GameObject go, bool state) {
		if(go != null) go.SetActive(state);
	}
}
