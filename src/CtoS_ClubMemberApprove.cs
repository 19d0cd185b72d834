/*
 * Request extending CtoS_Base with the long club_user_uid of one member.
 */
using UnityEngine;

public class CtoS_ClubMemberApprove : CtoS_Base {
	public long club_user_uid;

	public CtoS_ClubMemberApprove () {}
}
