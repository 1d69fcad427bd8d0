/// <summary>
/// BuyItem is 0 and also the default; Shop is 1.
/// </summary>
public enum FullScreenUI
{
	BuyItem,
	Shop,
}
