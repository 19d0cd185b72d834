/*
 * Request extending CtoS_Base with a single integer song_idx field.
 */
using UnityEngine;

public class CtoS_MusicTopRanker : CtoS_Base {
	public int song_idx;
	
	public CtoS_MusicTopRanker () {}
}
