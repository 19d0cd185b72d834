/*
 * Request extending CtoS_Base with a single long club_id field.
 */
using UnityEngine;

public class CtoS_ClubHome : CtoS_Base {
	public long club_id;

	public CtoS_ClubHome () {}
}
