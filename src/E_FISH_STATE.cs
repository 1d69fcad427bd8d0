/// <summary>
/// Ten fish states from NONE 0 through CATCHED 9; NONE is default.
/// </summary>
public enum E_FISH_STATE
{
	NONE,
	DEACTIVE,
	APPEAR,
	RUN,
	RUN_TO_TURN_POINT,
	RUN_AROUND,
	BITE,
	SHAKE,
	DISAPPEAR,
	CATCHED
}
