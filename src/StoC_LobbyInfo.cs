/*
 * Response extending StoC_Base with the user's currency-like totals, profile fields, club_id,
 * friend_list string and rank values, then a group of long timestamps and weekno. StoC_AuthLogin
 * derives from this class, so any field added here also appears in that response.
 */
using UnityEngine;

public class StoC_LobbyInfo : StoC_Base {
	public int point;
	public int diamond;
	public int medal;
	public int notesymbols;
	public int heart;
	public int dailyheart;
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
	public string friend_list;
	public int cash_exp;
	public int gamerank;
	public int popularityrank;

	public long notesymbols_utc;
	public long dailyheart_recharge_utc;
	public long utc_date;
	public int weekno;
	public long club_rejoin_utc;
	public long song_voucher_utc;
}
