/*
 * Response extending StoC_Base with the found club's id, name, photo, medal, join type and member
 * count, plus the user and waiting club ids.
 */
using UnityEngine;

public class StoC_ClubSearch : StoC_Base {
	public long club_id;
	public long user_club_id;
	public long waiting_club_id;
	public string clubname;
	public string club_photo;
	public int medal;
	public int club_join_type;
	public int member_count;
}
