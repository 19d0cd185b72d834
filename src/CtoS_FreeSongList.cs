/*
 * Standalone request, not derived from CtoS_Base, holding only cmd.
 */
using UnityEngine;

public class CtoS_FreeSongList {
	public string cmd;
	
	public CtoS_FreeSongList () {}
}
