/// <summary>
/// Connection states by their older names: a released connection is a disconnected one.
/// </summary>
public static class TConnectionState
{
	public const ConnectionState RELEASE = ConnectionState.Disconnected;
}
