/*
 * Standalone response, not derived from StoC_Base, with error_code, emsg, point and EventListData.
 */
using UnityEngine;

public class StoC_PopupEvent {
	public int error_code;
	public bool emsg;
	public int point;
	public string[] EventListData;
}
