/*
 * Response extending StoC_Base with access and refresh tokens, expires_in, and channel id, name
 * and avatar.
 */
using UnityEngine;

public class StoC_ChannelInfo360 : StoC_Base {
	public string access_token;
	public int expires_in;
	public string refresh_token;
	public long channel_id;
	public string channel_name;
	public string channel_avatar;
}
