/// <summary>
/// Three alert message kinds; Info is first and the default value.
/// </summary>
public enum AlertMessageType
{
	Info,
	Prohibition,
	Guidance
}
