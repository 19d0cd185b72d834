using UnityEngine;

/// <summary>
/// Returns the account id the channel login maps to.
/// </summary>
public class StoC_SdkChannelInfo : StoC_Base {
	public string accountId;
}
