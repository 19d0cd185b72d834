/*
 * Standalone request, not derived from CtoS_Base, holding only cmd and sns_id.
 */
using UnityEngine;

public class CtoS_AuthInfo {
	public string cmd;
	public string sns_id;

	public CtoS_AuthInfo () {}
}
