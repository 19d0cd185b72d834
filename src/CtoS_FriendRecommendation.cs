/*
 * Request extending CtoS_Base with latitude and longitude, both held as strings.
 */
using UnityEngine;

public class CtoS_FriendRecommendation : CtoS_Base {
	public string latitude;
	public string longitude;

	public CtoS_FriendRecommendation () {}
}
