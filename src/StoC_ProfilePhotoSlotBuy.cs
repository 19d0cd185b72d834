/*
 * Response extending StoC_Base with the integers diamond and photo_slot_count.
 */
using UnityEngine;

public class StoC_ProfilePhotoSlotBuy : StoC_Base {
	public int diamond;
	public int photo_slot_count;
}
