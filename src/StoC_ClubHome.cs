/*
 * Response extending StoC_Base with the user's and the club's ids, the club's details, medal and
 * rank values, four long fields named as firsts and a second, a UserListData string array and
 * gm_club_type.
 */
using UnityEngine;

public class StoC_ClubHome : StoC_Base {
	public long user_club_id;
	public long club_id;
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
	
	public long game_1st;
	public long medal_1st;
	public long popularity_1st;
	public long popularity_2nd;

	public string[] UserListData;
	
	public int gm_club_type;
}
