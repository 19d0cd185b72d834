using UnityEngine;

/// <summary>
/// The reward table (DAILY_REWARD_ITEM) and the player's claims (DAILY_REWARD_CHECK), each as one
/// JSON string, with the balances. notesymbols 0 leaves the count as it is.
/// </summary>
public class StoC_DailyRewardList : StoC_Base {
	public int weekno;
	public string[] ItemData;
	public string[] UserData;
	public int point;
	public int diamond;
	public int medal;
	public int heart;
	public int dailyheart;
	public int notesymbols;
}
