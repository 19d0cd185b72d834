/*
 * Response extending StoC_Base with an integer CardDataExp and a CardData string array.
 */
using UnityEngine;

public class StoC_CardMain : StoC_Base {
	public int CardDataExp;
	public string[] CardData;
}
