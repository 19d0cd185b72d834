/*
 * Request extending CtoS_Base with a single nickname string used as the search term.
 */
using UnityEngine;

public class CtoS_ClubMemberSearch : CtoS_Base {
	public string nickname;

	public CtoS_ClubMemberSearch () {}
}
