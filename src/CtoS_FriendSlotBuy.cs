/*
 * Request extending CtoS_Base with a single integer slot_count field.
 */
using UnityEngine;

public class CtoS_FriendSlotBuy : CtoS_Base {
	public int slot_count;
	
	public CtoS_FriendSlotBuy () {}
}
