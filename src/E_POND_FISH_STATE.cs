/// <summary>
/// Eleven pond fish states, adding RESIST and NOT_RESIST, ending CATCHED at 10.
/// </summary>
public enum E_POND_FISH_STATE
{
	NONE,
	DEACTIVE,
	APPEAR,
	RUN,
	RUN_AROUND,
	BITE,
	SHAKE,
	RESIST,
	NOT_RESIST,
	DISAPPEAR,
	CATCHED
}
