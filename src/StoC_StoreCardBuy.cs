/*
 * Response extending StoC_Base with item_code, point and diamond totals, and the bought card's id,
 * grade, star, exp and three skill-and-point pairs.
 */
using UnityEngine;

public class StoC_StoreCardBuy : StoC_Base {
	public int item_code;
	public int point;
	public int diamond;
	public int card_id;
	public int grade;
	public int star;
	public int exp;
	public int skill1;
	public int skill1_point;
	public int skill2;
	public int skill2_point;
	public int skill3;
	public int skill3_point;
}
