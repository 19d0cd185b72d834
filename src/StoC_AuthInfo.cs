/*
 * Standalone response holding error_code, emsg, seq and three key strings: aes, xor and json.
 */
using UnityEngine;

public class StoC_AuthInfo {
	public int error_code;
	public bool emsg;
	public int seq;
	public string aes_key;
	public string xor_key;
	public string json_key;
}
