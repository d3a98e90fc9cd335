// Stand-in for the Prime31 Google Play billing purchase record.
public class GooglePurchase
{
	public enum GooglePurchaseState
	{
		Purchased
	}

	public string productId { get; internal set; }
	public GooglePurchaseState purchaseState { get; internal set; }
}
