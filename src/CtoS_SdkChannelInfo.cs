/*
 * Request extending CtoS_Base with five strings: appid, channelid, userid, token and
 * channel_param.
 */
using UnityEngine;

public class CtoS_SdkChannelInfo : CtoS_Base {
	public string appid;
	public string channelid;
	public string userid;
	public string token;
	public string channel_param;
		
	public CtoS_SdkChannelInfo () {}
}
