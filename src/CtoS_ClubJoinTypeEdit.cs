/*
 * Request extending CtoS_Base with one integer club_join_type value field.
 */
using UnityEngine;

public class CtoS_ClubJoinTypeEdit : CtoS_Base {
	public int club_join_type;

	public CtoS_ClubJoinTypeEdit () {}
}
