/// <summary>
/// Only member, so BuyItem is 0 and also the default.
/// </summary>
public enum FullScreenUI
{
	BuyItem,
}
