/*
 * Request extending CtoS_Base with a single integer singer_idx field.
 */
using UnityEngine;

public class CtoS_VoteInsert : CtoS_Base {
	public int singer_idx;
	
	public CtoS_VoteInsert () {}
}
