/*
 * Response extending StoC_Base with the long club_id of the new club.
 */
using UnityEngine;

public class StoC_ClubCreate : StoC_Base {
	public long club_id;
}
