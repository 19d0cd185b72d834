/*
 * Request extending CtoS_Base with four photo strings: photo, photo2, photo3 and photo4.
 */
using UnityEngine;

public class CtoS_ProfilePhotoEdit : CtoS_Base {
	public string photo;
	public string photo2;
	public string photo3;
	public string photo4;

	public CtoS_ProfilePhotoEdit () {}
}
