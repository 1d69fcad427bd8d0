/// <summary>
/// Two play modes, Single (0, the default) and CoOp (1).
/// </summary>
public enum GameMode
{
	Single,
	CoOp,
}
