/*
 * Request extending CtoS_Base with a single club_photo string field.
 */
using UnityEngine;

public class CtoS_ClubPhotoEdit : CtoS_Base {
	public string club_photo;
	
	public CtoS_ClubPhotoEdit () {}
}
