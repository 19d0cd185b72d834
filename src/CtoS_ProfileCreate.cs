/*
 * Request extending CtoS_Base with the full profile: sns_type, nickname, birth, gender, areano,
 * blood_type, photo, constellation, club_id and string coordinates.
 */
using UnityEngine;

public class CtoS_ProfileCreate : CtoS_Base {
	public int sns_type;
	public string nickname;
	public int birth;
	public int gender;
	public int areano;
	public string blood_type;
	public string photo;
	public int constellation;
	public long club_id;
	public string latitude;
	public string longitude;

	public CtoS_ProfileCreate () {}
}
