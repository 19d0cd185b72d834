using UnityEngine;

/// <summary>
/// Returns the id of the sent message.
/// </summary>
public class StoC_ChatSend : StoC_Base {
	public long chat_id;
}
