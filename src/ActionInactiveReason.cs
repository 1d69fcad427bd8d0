/// <summary>
/// Three reasons an action can be inactive; None is the zero default.
/// </summary>
public enum ActionInactiveReason
{
	None,
	NotEnoughLevel,
	ComingSoon
}
