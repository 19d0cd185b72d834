/*
 * Standalone request, not derived from CtoS_Base, holding only cmd and clubname.
 */
using UnityEngine;

public class CtoS_ClubNameCheck {
	public string cmd;
	public string clubname;
	
	public CtoS_ClubNameCheck () {}
}
