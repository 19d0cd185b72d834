/*
 * Defines a linked-list node, a list item holding an index and a GameObject, and a component
 * through which that GameObject points back to its item.
 */
using UnityEngine;

public class ListItemBase
{
	public ListItemBase Prev;
	public ListItemBase Next;

	public ListItemBase()
	{
		Prev = Next = null;
	}
}

public class UIListItem : ListItemBase
{
	public int Index;
	public GameObject Target;

	public UIListItem()
	{
		Index = -1;
		Target = null;
	}

	public void SetIndex(int index)
	{
		// Only a changed index rebinds the Target's component to this item.
		if ( Index != index )
		{
			Index = index;

			if ( Target != null )
			{
				cUIScrollListBase item = Target.GetComponent<cUIScrollListBase>();
				item.ListItem = this;
			}
		}
	}
}

public class cUIScrollListBase : MonoBehaviour
{
	public UIListItem	ListItem;

	public cUIScrollListBase()
	{
	}
}
