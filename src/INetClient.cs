/*
 * Network client contract: open by IP and port, check connection state, send ReqBase requests with
 * userData, and route RouteBase payloads to all or to a group with a P2POption.
 */
using System.Net;

public interface INetClient
{
	ConnectionState GetConnectionState();
	bool IsOffline();
	void Open(string ip, int port);
	void Close();
	void Quit();
	int GetLocalHostID();
	/// <summary>
	/// Fills ipEndPoint through ref; the bool result says whether an address was obtained.
	/// </summary>
	bool GetPublicAddress(ref IPEndPoint ipEndPoint);
	void OnApplicationFocus(bool focus);
	void Send(QuavaRix.ReqBase payload, object userData);
	void SendRoute(QuavaRix.RouteBase payload, P2POption p2pOption);
	void SendRouteTo(int groupId, QuavaRix.RouteBase payload, P2POption p2pOption);
	void Update();
	void PrintStats();
}
