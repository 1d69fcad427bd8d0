/// <summary>
/// FAQ groups that screens link to, named by their group ID.
/// </summary>
public enum FaqGroupID
{
	_19 = 19,
}
