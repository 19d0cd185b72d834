/*
 * Request extending CtoS_Base with an enter_key string plus integer song, difficulty, score and
 * clear fields.
 */
using UnityEngine;

public class CtoS_GameResult : CtoS_Base {
	public string enter_key;
	public int song_idx;
	public int song_difficulty;
	public int score;
	public int clear_flag;
	public int clear_rank;

	public CtoS_GameResult () {}
}
