/// <summary>
/// Character animation states; None is zero, and Other covers states beyond Idle, Walk and Run.
/// </summary>
public enum CharacterAnimState
{
	None,
	Idle,
	Walk,
	Run,
	Other
}
