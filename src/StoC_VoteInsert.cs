using UnityEngine;

/// <summary>
/// getVoteChkCnt is the count of votes cast; diamond is the balance after a vote.
/// </summary>
public class StoC_VoteInsert : StoC_Base {
	public int getVoteChkCnt;
	public int diamond;
}
