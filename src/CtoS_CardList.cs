/*
 * Request extending CtoS_Base with one long card_idx, the same shape as CtoS_CardMain.
 */
using UnityEngine;

public class CtoS_CardList : CtoS_Base {
	public long card_idx;

	public CtoS_CardList () {}
}
