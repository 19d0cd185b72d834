/*
 * Request extending CtoS_Base with the long club_id of the target club.
 */
using UnityEngine;

public class CtoS_ClubJoin : CtoS_Base {
	public long club_id;

	public CtoS_ClubJoin () {}
}
