/// <summary>
/// How a UI event of the UIEvent table is shown (its ShowType column).
/// </summary>
public enum UIEventShowType
{
	NONE = 0,
	POPUP = 1,
}
