/// <summary>
/// Two wind states; Idle is zero and the default value.
/// </summary>
public enum E_WIND_STATE
{
	Idle,
	Blow
}
