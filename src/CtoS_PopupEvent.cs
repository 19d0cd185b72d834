/*
 * Standalone request, not derived from CtoS_Base, holding only cmd.
 */
using UnityEngine;

public class CtoS_PopupEvent {
	public string cmd;
	
	public CtoS_PopupEvent () {}
}
