/*
 * Holds one upload request: server command, account id, slot number as text, image bytes, the name
 * of the photo it replaces and the photo kind.
 */
using UnityEngine;

public class UploadPhotoObject
{
	public string cmd = string.Empty;
	public string sns_id;
	public string photo_no;
	public byte[] photo;
	public string delete_photo;
	public int type;
	
	public UploadPhotoObject(string _cmd, string _sns_id, string _photo_no, byte[] _photo, string _delete_photo, int _type)
   {
		cmd = _cmd;
		sns_id = _sns_id;
		photo_no = _photo_no;
		photo = _photo;
		delete_photo = _delete_photo;
		type = _type;
	}
}
