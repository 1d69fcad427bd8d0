/// <summary>
/// Codes of the servers' ErrorAck; they match the Server_* system result codes.
/// </summary>
public static class ErrorCode
{
	public const int UnknownMessage = 1;
	public const int DeserialzationFailed = 2;
	public const int NotAuthenticated = 3;
	public const int HandlerException = 4;
	public const int NotLoggedin = 5;
}
