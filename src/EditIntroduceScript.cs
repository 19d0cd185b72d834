/*
 * Keeps the text input's caret inside the visible area of a clipped scroll view and shows the
 * character count out of 120. UpdateTextArea refreshes the count and scrolls, and ClearTextArea
 * empties the input.
 */
using System;
using UnityEngine;
using Raldavik;

public class EditIntroduceScript : MonoBehaviour
{	
	public UIScrollView scrollView;
	public UIInput uiInput;
	public UILabel lblTextLimit;	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public void UpdateTextArea()
	{
		lblTextLimit.text = string.Format("{0} / 120", uiInput.value.Length);
		
		// Despite the names, minX collects the caret's largest x, minX2 its smallest x, minY its
		// smallest y and minY2 its largest y.
		float minX = float.MinValue;
		float minX2 = float.MaxValue;
		float minY = float.MaxValue;
		float minY2 = float.MinValue;

		foreach (Vector3 t in uiInput.caret.geometry.verts)
		{
			if (t.x > minX)
			{
				minX = t.x;
			}
			
			if (t.x < minX2)
			{
				minX2 = t.x;
			}

			if (t.y > minY2)
			{
				minY2 = t.y;
			}

			if (t.y < minY)
			{
				minY = t.y;
			}
		}
		
		// With no caret vertices, minX stays float.MinValue and scrolling is skipped, though the
		// scrollbars are still refreshed.
		if (minX != float.MinValue)
		{
			float startX = scrollView.GetComponent<UIPanel>().clipOffset.x;
			float endX = startX + scrollView.GetComponent<UIPanel>().finalClipRegion.z;
			
			float startY = scrollView.GetComponent<UIPanel>().clipOffset.y;
			// Panel y grows upward, so the bottom edge is startY minus the clip height. A top of 0
			// and a height of 300 give an endY of -300.
			float endY = startY + scrollView.GetComponent<UIPanel>().finalClipRegion.w * -1;
			
			// A caret right edge at 520 with an endX of 500 moves the content by -20 so the caret
			// comes back into view.
			if (minX > startX && minX < endX)
			{
				// stage 1
			}
			else if (minX > endX)
			{
				// stage 2
				scrollView.MoveRelative(new Vector3(endX - minX, 0, 0));
			}
			else if (minX2 < startX)
			{
				// stage 2
				scrollView.MoveRelative(new Vector3(startX - minX2, 0, 0));
			}
			
			if (minY > startY && minY < endY)
			{
				// stage 1
			}
			else if (minY < endY)
			{
				// stage 2
				scrollView.MoveRelative(new Vector3(0, endY - minY, 0));
			}
			else if (minY2 > startY)
			{
				// stage 2
				scrollView.MoveRelative(new Vector3(0, startY - minY2, 0));
			}
		}

		scrollView.UpdateScrollbars(true);
	}
	
	public void ClearTextArea()
	{
		uiInput.value = String.Empty;
	}
}
