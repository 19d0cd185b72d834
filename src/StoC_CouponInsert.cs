using UnityEngine;

/// <summary>
/// Coupon reply that adds no fields beyond the base.
/// </summary>
public class StoC_CouponInsert : StoC_Base {
}
