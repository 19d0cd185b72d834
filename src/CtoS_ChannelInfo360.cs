/*
 * Request extending CtoS_Base with a single authorization_code string field.
 */
using UnityEngine;

public class CtoS_ChannelInfo360 : CtoS_Base {
	public string authorization_code;
	
	public CtoS_ChannelInfo360 () {}
}
