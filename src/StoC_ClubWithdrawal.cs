/*
 * Response extending StoC_Base with two long timestamps: utc_date and club_rejoin_utc.
 */
using UnityEngine;

public class StoC_ClubWithdrawal : StoC_Base {
	public long utc_date;
	public long club_rejoin_utc;
}
