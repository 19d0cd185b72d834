/*
 * Request extending CtoS_Base with sns_type, string coordinates, store_type and version_code.
 */
using UnityEngine;

public class CtoS_AuthLogin : CtoS_Base {
	public int sns_type;
	public string latitude;
	public string longitude;
	public int store_type;
	public int version_code;

	public CtoS_AuthLogin () {}
}
