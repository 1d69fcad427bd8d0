/// <summary>
/// Four action states; the default value is Unavailable, fixed at 0.
/// </summary>
public enum ActionState
{
	Unavailable = 0,
	RunAsDefault,
	Active,
	Inactive
}
