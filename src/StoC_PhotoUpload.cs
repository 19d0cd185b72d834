/*
 * Standalone response with an integer error_code and a fileName string, and no emsg field.
 */
using UnityEngine;

public class StoC_PhotoUpload {
	public int error_code;
	public string fileName;
}
