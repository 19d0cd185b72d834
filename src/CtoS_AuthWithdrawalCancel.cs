/*
 * Request extending CtoS_Base with a single integer sns_type field.
 */
using UnityEngine;

public class CtoS_AuthWithdrawalCancel : CtoS_Base {
	public int sns_type;
	
	public CtoS_AuthWithdrawalCancel () {}
}
