/*
 * One row of a birthday scroll popup. SetData stores and shows a value, and ClickItem reports it
 * to ProfileEditScript.
 */
using UnityEngine;
using Raldavik;

public class ProfilePopupLabelScript : cUIScrollListBase
{
	string strValue = string.Empty;

    void Start()
	{	}

	void Update()
	{	}

	public void SetData(string item)
	{
		if (item == null)
			return;

		Debug.Log(item);
		strValue = item;
		GetComponent<UILabel>().text = item;
	}

	public void ClickItem()
	{
		// The object three parents up must be named year, month, day or blood, the keys
		// SelectPopupLabel accepts.
		string name = transform.parent.parent.parent.name;
		ProfileEditScript.instance.SelectPopupLabel(name, strValue);
	}
}
