/*
 * Request extending CtoS_Base with a guest_sns_id string and an integer sns_type.
 */
using UnityEngine;

public class CtoS_AuthConvertGuest : CtoS_Base {
	public string guest_sns_id;
	public int sns_type;
	
	public CtoS_AuthConvertGuest () {}
}
