/// <summary>
/// Store item categories; only ARTIFACT is explicit, the rest count 1 to 5.
/// </summary>
public enum StoreItemType
{
	ARTIFACT = 0,
	SPECIALTY,
	HEART,
	COIN,
	TICKET,
	STUFF
}
