// Stand-in for NGUI's widgets and panels: UIWidget, UILabel, UISprite, UITexture, UIPanel, UIAtlas, UIFont,
// NGUIText, AnimatedAlpha (only what src calls; they keep their state, nothing is drawn).
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

// The vertices a widget was drawn with; nothing is drawn here, so there are none.
public class UIGeometry {
	public List<Vector3> verts = new List<Vector3>();
}

// What widgets and panels share: an alpha, and the nearest widget or panel above them.
public abstract class UIRect : MonoBehaviour {
	public abstract float alpha { get; set; }

	public UIRect parent {
		get {
			for(Transform t = transform.parent; t != null; t = t.parent)
				foreach(UIRect r in t.GetComponents<UIRect>()) return r;
			return null;
		}
	}
}

public class UIWidget : UIRect {
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;
	public int depth;
	public UIGeometry geometry = new UIGeometry();

	public override float alpha { get { return color.a; } set { color.a = value; } }

	public virtual void MakePixelPerfect() { }
}

public class UISprite : UIWidget {
	public string spriteName;
}

public class UITexture : UIWidget {
	public Texture mainTexture;

	// The widget takes the size of its texture.
	public override void MakePixelPerfect() {
		if(mainTexture == null) return;
		width = mainTexture.width;
		height = mainTexture.height;
	}
}

public static class NGUIText {
	public enum Alignment { Automatic, Left, Center, Right, Justified }
}

public class UILabel : UIWidget {
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

	public string text = "";
	public int fontSize = 16;
	public NGUIText.Alignment alignment;
	public Overflow overflowMethod = Overflow.ShrinkContent;

	static readonly Regex markup = new Regex(@"\[(?:[0-9a-fA-F]{6}|-|/?[bisu])\]");

	// The size of the text as printed: a wide (CJK) character is fontSize across, any other half of that,
	// one line of fontSize per line of text.
	public void AssumeNaturalSize() {
		string[] lines = markup.Replace(text ?? "", "").Split('\n');
		int w = 0;
		foreach(string line in lines) {
			int lw = 0;
			foreach(char c in line) lw += c >= 0x1100 ? fontSize : fontSize / 2;
			if(lw > w) w = lw;
		}
		width = w;
		height = lines.Length * fontSize;
	}
}

public class UIPanel : UIRect {
	float mAlpha = 1f;
	public int depth;
	public Vector4 baseClipRegion;
	public Vector3 clipOffset;

	public override float alpha { get { return mAlpha; } set { mAlpha = value; } }

	public Vector4 finalClipRegion {
		get { return new Vector4(baseClipRegion.x + clipOffset.x, baseClipRegion.y + clipOffset.y, baseClipRegion.z, baseClipRegion.w); }
	}
}

public class UIAtlas : MonoBehaviour {
}

public class UIFont : MonoBehaviour {
	public Font dynamicFont;
}

// Sets its alpha on the widgets and panel of its object every frame, so an animation can drive it.
public class AnimatedAlpha : MonoBehaviour {
	public float alpha = 1f;

	void Update() {
		foreach(UIRect r in GetComponents<UIRect>()) r.alpha = alpha;
	}
}
