/*
 * Request extending CtoS_Base with one long card_idx, the same shape as CtoS_CardList.
 */
using UnityEngine;

public class CtoS_CardMain : CtoS_Base {
	public long card_idx;

	public CtoS_CardMain () {}
}
