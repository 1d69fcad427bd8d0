/// <summary>
/// Holds a server IP and port, which ToString formats as ip:port.
/// </summary>
public class TLNet_ServerAddr
{
	public string ip;
	public int port;

	public TLNet_ServerAddr(string ip, int port)
	{
		this.ip = ip;
		this.port = port;
	}

	public override string ToString()
	{
		return string.Format("{0}:{1}", ip, port);
	}
}
