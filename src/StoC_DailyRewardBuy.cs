using UnityEngine;

/// <summary>
/// The claims after this one (DAILY_REWARD_CHECK as one JSON string) and the balances.
/// </summary>
public class StoC_DailyRewardBuy : StoC_Base {
	public string[] UserData;
	public int point;
	public int diamond;
	public int medal;
	public int heart;
	public int dailyheart;
	public int notesymbols;
}
