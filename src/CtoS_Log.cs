using UnityEngine;

/// <summary>
/// Log record. Each log cmd fills only the fields it needs.
/// </summary>
public class CtoS_Log : CtoS_Base {
	public int item_code;
	public int song_idx;
	public int count;
	public int type;
	public long target_uid;
	public long card_idx;
	public int diamond;

	public CtoS_Log () {}
}
