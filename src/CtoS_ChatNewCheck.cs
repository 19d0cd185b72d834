/*
 * Request carrying only the inherited CtoS_Base fields, with none of its own.
 */
using UnityEngine;

public class CtoS_ChatNewCheck : CtoS_Base {
	
	public CtoS_ChatNewCheck () {}
}
