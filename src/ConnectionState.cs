/// <summary>
/// Connection states; Disconnected is zero, so a fresh value reads disconnected.
/// </summary>
public enum ConnectionState
{
	Disconnected,
	Connected,
	Connecting
}
