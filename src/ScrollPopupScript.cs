/*
 * Resizes a scroll popup. The box collider, its sprite and the view's clip region follow a given
 * width and height, and Reposition lays out the grid again.
 */
using UnityEngine;

public class ScrollPopupScript : MonoBehaviour
{
	public GameObject objScrollBox;
	public GameObject objScrollView;
	public GameObject objGrid;
	public GameObject objScrollBar;

	void Start()
	{
	
	}

	void Update()
	{
	
	}

	public void SetPosition()
	{
	
	}

	public void SetSize(float w, float h)
	{
		objScrollBox.GetComponent<BoxCollider>().size = new Vector3(w, h, 1);
		// The clip region is centred on the panel origin, with size w by h.
		objScrollView.GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, w, h);
	}

	public void SetSize(float w, float h, int barW, int barH)
	{
		objScrollBox.GetComponent<BoxCollider>().size = new Vector3(w, h, 1);
		// Moving the centre down by h/2 makes the collider hang below the box origin; for example,
		// h = 300 spans y 0 to -300.
		objScrollBox.GetComponent<BoxCollider>().center = new Vector3(0, -h / 2, 0);
		objScrollBox.GetComponent<UISprite>().width = (int)w;
		objScrollBox.GetComponent<UISprite>().height = (int)h;

		// Each call adds h/2 to the bar's current y, so repeated calls keep moving it up.
		objScrollBar.transform.localPosition = new Vector3(objScrollBar.transform.localPosition.x,
			objScrollBar.transform.localPosition.y + h / 2,
			objScrollBar.transform.localPosition.z);

		GameObject objBG = objScrollBar.transform.FindChild("Background").gameObject;
		GameObject objFG = objScrollBar.transform.FindChild("Foreground").gameObject;
		// The bar's background and foreground both get the same barW by barH size.
		objBG.GetComponent<UISprite>().width = barW;
		objBG.GetComponent<UISprite>().height = barH;
		objFG.GetComponent<UISprite>().width = barW;
		objFG.GetComponent<UISprite>().height = barH;
	}

	public void Reposition()
	{
		// The grid is laid out again before the view is reset against its new bounds.
		objGrid.GetComponent<UIGrid>().Reposition();
		objScrollView.GetComponent<UIScrollView>().ResetPosition();
	}
}
