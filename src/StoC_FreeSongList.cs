/*
 * Standalone response, not derived from StoC_Base, with error_code, emsg and a FreeSongListData
 * array.
 */
using UnityEngine;

public class StoC_FreeSongList {
	public int error_code;
	public bool emsg;
	public string[] FreeSongListData;
}
