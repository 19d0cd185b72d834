/*
 * Response extending StoC_Base with a single integer ChatBoxNewCheck field.
 */
using UnityEngine;

public class StoC_ChatNewCheck : StoC_Base {
	public int ChatBoxNewCheck;
}
