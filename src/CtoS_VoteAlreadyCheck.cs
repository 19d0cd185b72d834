/*
 * Request carrying only the inherited CtoS_Base fields, with none of its own.
 */
using UnityEngine;

public class CtoS_VoteAlreadyCheck : CtoS_Base {
	
	public CtoS_VoteAlreadyCheck () {}
}
