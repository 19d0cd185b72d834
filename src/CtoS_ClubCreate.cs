/*
 * Request extending CtoS_Base with clubname, club_photo and introduction, all three held as
 * strings.
 */
using UnityEngine;

public class CtoS_ClubCreate : CtoS_Base {
	public string clubname;
	public string club_photo;
	public string introduction;

	public CtoS_ClubCreate () {}
}
