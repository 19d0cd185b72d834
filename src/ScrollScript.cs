/*
 * Logs a clicked scroll item's string and shows it in the label.
 */
using UnityEngine;

public class ScrollScript : MonoBehaviour
{
	public UILabel label;

	void Start()
	{
	
	}

	void Update()
	{
	
	}

	public void ClickScrollItem(string str)
	{
		Debug.Log(str);
		label.text = str;
	}
	
}
