/*
 * Standalone request, not derived from CtoS_Base, holding only cmd and nickname.
 */
using UnityEngine;

public class CtoS_NicknameCheck {
	public string cmd;
	public string nickname;
	
	public CtoS_NicknameCheck () {}
}
