using UnityEngine;

/// <summary>
/// Chat boxes with new messages, each a CHAT_OBJECT as JSON text.
/// </summary>
public class StoC_ChatList : StoC_Base {
	public string[] ChatBoxListData;
}
