/// <summary>
/// Seven animal states from NONE 0 through KICKSUCCESS 6; NONE is default.
/// </summary>
public enum E_ANIMAL_STATE
{
	NONE,
	IDLE,
	GUARD,
	WALK,
	RUN,
	DISAPPEAR,
	KICKSUCCESS
}
