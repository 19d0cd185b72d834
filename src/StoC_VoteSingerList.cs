using UnityEngine;

/// <summary>
/// VotePeriod 0 is off, 1 on. Singers arrive as VOTE_SINGER_INFO JSON strings.
/// </summary>
public class StoC_VoteSingerList : StoC_Base {
	public int VotePeriod;
	public string[] singerInfoData;
}
