using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// A scrolling list that keeps rows only for the indices in view. Each row is a copy of the item
/// prefab, a child of this object named by its index, cellHeight below the one before; when a row
/// takes an index the ChangeIndexDelegate fills it with that index's data. The view height is the
/// clip height of the UIPanel on this object (the screen height when it does not clip).
/// </summary>
public class UIScrollView2 : MonoBehaviour
{
	public delegate void ChangeIndexDelegate(UIListItem item, int index);

	public float cellHeight = 100f;

	private List<UIListItem> listItem = new List<UIListItem>();
	private ChangeIndexDelegate onChangeIndex;
	private GameObject objPrefab;
	private int itemCount = 0;
	// How far the list is scrolled down from its top.
	private float scrollY = 0f;

	/// <summary>
	/// Rows kept from an earlier Init are refilled from the new delegate.
	/// </summary>
	public void Init(int count, ChangeIndexDelegate changeIndex, GameObject prefab)
	{
		itemCount = count;
		onChangeIndex = changeIndex;
		objPrefab = prefab;
		foreach (UIListItem item in listItem) {
			item.Index = -1;
		}
		Refresh();
	}

	public void RemoveAll()
	{
		foreach (UIListItem item in listItem) {
			item.Target.transform.parent = null;
			Destroy(item.Target);
		}
		listItem.Clear();
		itemCount = 0;
		scrollY = 0f;
	}

	public void ResetPosition()
	{
		scrollY = 0f;
		Refresh();
	}

	/// <summary>
	/// Moving the content up (positive y) scrolls down the list, within its ends.
	/// </summary>
	public void MoveRelative(Vector3 relative)
	{
		scrollY += relative.y;
		Refresh();
	}

	private float GetViewHeight()
	{
		float h = GetComponent<UIPanel>().baseClipRegion.w;
		return (h > 0f) ? h : Screen.height;
	}

	private void Refresh()
	{
		float view = GetViewHeight();
		scrollY = Math.Max(0f, Math.Min(scrollY, itemCount * cellHeight - view));
		int first = (int)(scrollY / cellHeight);
		int last = Math.Min(itemCount - 1, (int)Math.Ceiling((scrollY + view) / cellHeight) - 1);

		// Rows out of view are taken for the indices coming into view; any left over go.
		List<UIListItem> free = new List<UIListItem>();
		List<int> shown = new List<int>();
		foreach (UIListItem item in listItem) {
			if (item.Index >= first && item.Index <= last) shown.Add(item.Index);
			else free.Add(item);
		}
		for (int index = first; index <= last; index++) {
			if (shown.Contains(index))
				continue;
			UIListItem item;
			if (free.Count > 0) {
				item = free[0];
				free.RemoveAt(0);
			} else {
				item = new UIListItem();
				item.Target = Instantiate(objPrefab) as GameObject;
				item.Target.transform.parent = transform;
				listItem.Add(item);
			}
			item.SetIndex(index);
			item.Target.name = index.ToString();
			item.Target.transform.localPosition = new Vector3(0f, -index * cellHeight, 0f);
			onChangeIndex(item, index);
		}
		foreach (UIListItem item in free) {
			listItem.Remove(item);
			item.Target.transform.parent = null;
			Destroy(item.Target);
		}
	}
}
