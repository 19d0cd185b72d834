/*
 * Request carrying only the inherited CtoS_Base fields, with none of its own.
 */
using UnityEngine;

public class CtoS_ClubJoinCancel : CtoS_Base {
	
	public CtoS_ClubJoinCancel () {}
}
