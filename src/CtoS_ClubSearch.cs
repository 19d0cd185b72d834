/*
 * Request extending CtoS_Base with a single clubname string used as the search term.
 */
using UnityEngine;

public class CtoS_ClubSearch : CtoS_Base {
	public string clubname;

	public CtoS_ClubSearch () {}
}
