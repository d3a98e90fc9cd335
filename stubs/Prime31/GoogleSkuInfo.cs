// Stand-in for the Prime31 Google Play billing product details.
public class GoogleSkuInfo
{
	public string productId { get; internal set; }
	public string price { get; internal set; }
}
