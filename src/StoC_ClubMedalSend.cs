/*
 * Response extending StoC_Base with a single integer medal field.
 */
using UnityEngine;

public class StoC_ClubMedalSend : StoC_Base {
	public int medal;
}
