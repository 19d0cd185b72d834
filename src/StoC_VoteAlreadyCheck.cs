using UnityEngine;

/// <summary>
/// getVoteChkCnt is the count of votes already cast.
/// </summary>
public class StoC_VoteAlreadyCheck : StoC_Base {
	public int getVoteChkCnt;
	public int VotePeriod;
}
