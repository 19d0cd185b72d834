/*
 * Request carrying only the inherited CtoS_Base fields, with none of its own.
 */
using UnityEngine;

public class CtoS_MyPlayRank : CtoS_Base {
	
	public CtoS_MyPlayRank () {}
}
