/// <summary>
/// Console command outcomes; SyntexError is zero, so default values read as that error.
/// </summary>
public enum ConsoleCommandResult
{
	SyntexError,
	Succeed,
	InvalidParams,
	ProposedConditions
}
