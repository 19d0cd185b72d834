using UnityEngine;

/// <summary>
/// Asks for the profile of player_uid.
/// </summary>
public class CtoS_ProfileInfo : CtoS_Base {
	public long player_uid;

	public CtoS_ProfileInfo () {}
}
