/*
 * Response extending StoC_Base with the integers diamond and friends_slot_count.
 */
using UnityEngine;

public class StoC_FriendSlotBuy : StoC_Base {
	public int diamond;
	public int friends_slot_count;
}
