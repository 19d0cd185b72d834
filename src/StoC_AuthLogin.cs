/*
 * Response extending StoC_LobbyInfo, so it carries every lobby field plus dbno, block state, check
 * flags, CardData and friends_slot_count.
 */
using UnityEngine;

// 1. login
public class StoC_AuthLogin : StoC_LobbyInfo {
	public int dbno;
	public int blocktype;
	public System.DateTime blockdate;
	public int first_payment_check;
	public int daily_loginreward_check;
	public string[] CardData;
	public int CardDataExp;
	public int friends_slot_count;
}
