/*
 * Request extending CtoS_Base with one long card_idx that identifies a card.
 */
using UnityEngine;

public class CtoS_CardDelete : CtoS_Base {
	public long card_idx;

	public CtoS_CardDelete () {}
}
