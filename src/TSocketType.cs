/// <summary>
/// Two socket kinds, with DS as 0 and TS as 1.
/// </summary>
public enum TSocketType
{
	DS = 0,
	TS = 1,
}
