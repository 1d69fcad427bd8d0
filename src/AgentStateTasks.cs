/// <summary>
/// Agent state task codes from None 0 through Despawn 5, numbered explicitly.
/// </summary>
public enum AgentStateTasks
{
	None = 0,
	StartSequence = 1,
	StopSequence = 2,
	StopAllSequences = 3,
	ChangeState = 4,
	Despawn = 5
}
