/// <summary>
/// A line of a tool's log and when it was written.
/// </summary>
public class LogMessage
{
	public System.DateTime when;
	public string text;
}
