/*
 * Holds one queued image download: the source URL, cache key name, target UITexture and photo
 * kind.
 */
using UnityEngine;

public class DownloadPhotoObject
{
	public string url;
	public string photoname;
	public UITexture texture;
	public int type = 0;
	
	public DownloadPhotoObject(string _url, string _photoname, UITexture _texture, int _type)
   {
		url = _url;
		photoname = _photoname;
		texture = _texture;
		type = _type;
	}
}
