/// <summary>
/// Six character action kinds, numbered explicitly from Stand 0 to ChangeState 5.
/// </summary>
public enum AgentCharacterActions
{
	Stand = 0,
	MoveTo = 1,
	MoveAlong = 2,
	Follow = 3,
	LookAt = 4,
	ChangeState = 5,
}
