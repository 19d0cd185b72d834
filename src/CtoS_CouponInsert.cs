/*
 * Request extending CtoS_Base with a coupon_no string and an integer sns_type.
 */
using UnityEngine;

public class CtoS_CouponInsert : CtoS_Base {
	public string coupon_no;
	public int sns_type;
	
	public CtoS_CouponInsert () {}
}
