using UnityEngine;

/// <summary>
/// Returns the balances and cash_exp after the diamonds are supplied.
/// </summary>
public class StoC_StoreDiamondSupply : StoC_Base {
	public int item_code;
	public int point;
	public int diamond;
	public int cash_exp;
}
