/*
 * Response extending StoC_Base with a player_uid and that player's profile: nickname, four photo
 * strings, birth, gender, area, blood type, constellation, popularity, exp, club id, name and
 * ranks, medal, photo slot count, introduction, game and popularity ranks, and cash_exp.
 */
using UnityEngine;

public class StoC_ProfileInfo : StoC_Base {
	public long player_uid;
	public string nickname;
	public string photo;
	public int birth;
	public int gender;
	public int areano;
	public string blood_type;
	public int constellation;
	public int popularity;
	public long exp;
	public long club_id;
	public string clubname;
	public long club_rank;
	public int medal;
	public int myclub_rank;
	public int photo_slot_count;
	public string photo2;
	public string photo3;
	public string photo4;
	public string introduction;
	public int gamerank;
	public int popularityrank;
	public int cash_exp;
}
