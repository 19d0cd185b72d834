/*
 * Response extending StoC_Base with heart, dailyheart, a recharge timestamp and utc_date.
 */
using UnityEngine;

public class StoC_ProfileHeartSend : StoC_Base {
	public int heart;
	public int dailyheart;
	public long dailyheart_recharge_utc;
	public long utc_date;
}
