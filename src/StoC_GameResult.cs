/*
 * Response extending StoC_Base with the get_ amounts from one game, followed by the resulting
 * totals for point, diamond, medal, exp and heart.
 */
using UnityEngine;

public class StoC_GameResult : StoC_Base {
	public int get_point;
	public int get_exp;
	public int get_medal;
	public int get_heart;
	public int get_score;

	public int point;
	public int diamond;
	public int medal;
	public long exp;
	public int heart;
}
