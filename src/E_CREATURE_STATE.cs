/// <summary>
/// Two creature states; NONE is zero and the default value.
/// </summary>
public enum E_CREATURE_STATE
{
	NONE,
	UNNAMED
}
