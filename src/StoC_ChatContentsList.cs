using UnityEngine;

/// <summary>
/// The other user as one USER_PROFILE JSON string, then the messages as CHAT_CONTENTS_OBJECT JSON
/// strings.
/// </summary>
public class StoC_ChatContentsList : StoC_Base {
	public string[] ChatBoxUserInfo;
	public string[] ChatBoxContentsListData;
}
