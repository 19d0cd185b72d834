/*
 * Response extending StoC_Base with a single CardListData string array.
 */
using UnityEngine;

public class StoC_CardList : StoC_Base {
	public string[] CardListData;
}
