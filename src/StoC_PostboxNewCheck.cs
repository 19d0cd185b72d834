/*
 * Response extending StoC_Base with a single integer PostBoxNewCheck field.
 */
using UnityEngine;

public class StoC_PostboxNewCheck : StoC_Base {
	public int PostBoxNewCheck;
}
