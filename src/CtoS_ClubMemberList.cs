/*
 * Request extending CtoS_Base with an integer page number for paged results.
 */
using UnityEngine;

public class CtoS_ClubMemberList : CtoS_Base {
	public int	page;
	
	public CtoS_ClubMemberList () {}
}
