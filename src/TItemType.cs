//TItemType
public enum TItemType
{
	/// <summary>
	/// Zero means no type; Coin through RaftPoint take 1 to 10.
	/// </summary>
	None =0,
	Coin,
	Crystal,
	Heart,
	Stuff,
	Equipment,
	Furniture,
	Ticket,
	Artifact,
	Specialty,
	RaftPoint
}
