/*
 * Callbacks for the login flow: DS and TS disconnects and account auth acks, town booking, and
 * avatar register and unregister. Town login visit returns an IEnumerator, so it can run as a
 * coroutine.
 */
using System.Collections;

public interface IAuthContext
{
	long UserID { get; }
	long AvatarID { get; }
	QuavaRix.ConnectionMode ConnectionMode { get; }

	void OnDSDisconnected();
	void OnDSAccountAuthAck(QuavaRix.DSAccountAuthAck po);
	void OnDSTownBookingAck(QuavaRix.DSTownBookingAck po);
	void OnTSDisconnected();
	void OnTSAccountAuthAck(QuavaRix.TSAccountAuthAck po);
	void OnAvatarRegisterAck(QuavaRix.AvatarRegisterAck po);
	void OnAvatarUnregisterAck(QuavaRix.AvatarUnregisterAck po);
	IEnumerator OnAvatarTownLoginVisitAck(QuavaRix.AvatarTownLoginVisitAck po);
}
