/*
 * Response extending StoC_Base with a single PostBoxListData string array.
 */
using UnityEngine;

public class StoC_PostboxList : StoC_Base {
	public string[] PostBoxListData;
}
