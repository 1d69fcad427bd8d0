/// <summary>
/// Alert message types for a pond, with None as the zero default.
/// </summary>
public enum PondAlertMessageType
{
	None,
	Idle,
	Wait,
	Pull,
	Release,
	CutCoil,
}
