/*
 * Response extending StoC_Base with song_idx, a UserListData string array and a result_cnt count.
 */
using UnityEngine;

public class StoC_MusicTop1 : StoC_Base {
	public int song_idx;
	public string[] UserListData;
	public int result_cnt;
	
}
