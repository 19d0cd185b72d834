/*
 * Standalone response, not derived from StoC_Base, with error_code, emsg, point and
 * NoticeListData.
 */
using UnityEngine;

public class StoC_PopupNotice {
	public int error_code;
	public bool emsg;
	public int point;
	public string[] NoticeListData;
}
