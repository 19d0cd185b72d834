/*
 * Request extending CtoS_Base with the long post_id of one post.
 */
using UnityEngine;

public class CtoS_PostboxUse : CtoS_Base {
	public long post_id;

	public CtoS_PostboxUse () {}
}
