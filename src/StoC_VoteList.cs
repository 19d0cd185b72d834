using UnityEngine;

/// <summary>
/// VotePeriod 0 is off, 1 on. Votes arrive as VOTE_OBJECT JSON strings.
/// </summary>
public class StoC_VoteList : StoC_Base {
	public int VotePeriod;
	public string[] arrSingerVoteData;
}
