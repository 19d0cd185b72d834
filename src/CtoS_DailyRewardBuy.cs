/*
 * Request extending CtoS_Base with the integers day_no and weekno.
 */
using UnityEngine;

public class CtoS_DailyRewardBuy : CtoS_Base {
	public int day_no;
	public int weekno;
	
	public CtoS_DailyRewardBuy () {}
}
