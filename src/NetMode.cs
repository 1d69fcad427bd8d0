/// <summary>
/// Network roles Autonomous, Master and Slave, and a reliable or unreliable option for peer sends.
/// </summary>
public enum NetMode
{
	Autonomous,
	Master,
	Slave,
}

public enum P2POption
{
	ReliableSend,
	UnreliableSend,
}
