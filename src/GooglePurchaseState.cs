/// <summary>
/// Purchase states: purchased, canceled or refunded. PURCHASED is zero.
/// </summary>
public enum GooglePurchaseState
{
	PURCHASED,
	CANCELED,
	REFUNDED
}
