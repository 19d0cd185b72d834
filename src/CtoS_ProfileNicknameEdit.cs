/*
 * Request extending CtoS_Base with a single nickname string field.
 */
using UnityEngine;

public class CtoS_ProfileNicknameEdit : CtoS_Base {
	public string nickname;

	public CtoS_ProfileNicknameEdit () {}
}
