/*
 * Request extending CtoS_Base with an integer medal count field to send.
 */
using UnityEngine;

public class CtoS_ClubMedalSend : CtoS_Base {
	public int medal;

	public CtoS_ClubMedalSend () {}
}
