/*
 * Response extending StoC_Base with club name, photo, introduction, member count, master uid, join
 * type, three string flags, medal and ranks.
 */
using UnityEngine;

public class StoC_ClubInfo : StoC_Base {
	public string clubname;
	public string club_photo;
	public string introduction;
	public int member_count;
	public long master_user_uid;
	public int club_join_type;
	public string new_member;
	public string new_notice;
	public string new_board;
	public int medal;
	public long club_rank;
	public long myclub_rank;
}
