/*
 * Request extending CtoS_Base with song_idx, song_difficulty, a use_item_info string array and
 * card_idx.
 */
using UnityEngine;

public class CtoS_GameStart : CtoS_Base {
	public int song_idx;
	public int song_difficulty;
	public string[] use_item_info;
	public long card_idx;
	
	public CtoS_GameStart () {}
}
