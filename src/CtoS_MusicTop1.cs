/*
 * Request extending CtoS_Base with the integers song_idx and top1.
 */
using UnityEngine;

public class CtoS_MusicTop1 : CtoS_Base {
	public int song_idx;
	public int top1;
	
	public CtoS_MusicTop1 () {}
}
