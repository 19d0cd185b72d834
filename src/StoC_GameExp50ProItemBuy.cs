using UnityEngine;

/// <summary>
/// get_exp is this play's gain after the item, result_exp the new total.
/// </summary>
public class StoC_GameExp50ProItemBuy : StoC_Base {
	public int get_exp;
	public long result_exp;
	public int diamond;
}
