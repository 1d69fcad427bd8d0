/*
 * Drives an account unregistration over the same handshake. DS auth books the town id the server
 * reports, and a successful booking opens a TS auth session. The unregister ack then either wipes
 * saved user data, closes the town server and returns to the frontend menu, or shows the result
 * name as an error. TS auth, register and login-visit acks are ignored here.
 */
using System.Collections;

public class AuthCtxUnregister : IAuthContext
{
	protected QuavaRix.ConnectionMode connectionMode;

	public AuthCtxUnregister() {}

	public long UserID { get { return GameManager.Account.UserID; } }
	public long AvatarID { get { return GameManager.Account.AvatarID; } }

	public QuavaRix.ConnectionMode ConnectionMode { get { return connectionMode; } }

	public void OnDSDisconnected()
	{
	}

	public void OnDSAccountAuthAck(QuavaRix.DSAccountAuthAck po)
	{
		if (po.Result == QuavaRix.DSAccountAuthResult.Succeed)
		{
			// The town id is taken straight from the ack; this context keeps no town state of its
			// own.
			NetworkHelper.SendTownBooking(po.MyTownId, this);
		}
		else
		{
			PayloadJobDispatcher.OnDSAccountAuthAck(po);
		}
	}

	public void OnDSTownBookingAck(QuavaRix.DSTownBookingAck po)
	{
		if (po.Result == QuavaRix.DSTownBookingResult.Succeed)
		{
			ManagerBase<NetworkManager>.Instance.BeginTSAuthSession(po.TownServerIp, po.TownServerPort, this);
		}
		else
		{
			PayloadJobDispatcher.OnDSTownBooking(po);
		}
	}

	public void OnTSDisconnected()
	{
	}

	public void OnTSAccountAuthAck(QuavaRix.TSAccountAuthAck po)
	{
	}

	public void OnAvatarRegisterAck(QuavaRix.AvatarRegisterAck po)
	{
	}

	public void OnAvatarUnregisterAck(QuavaRix.AvatarUnregisterAck po)
	{
		if (po.Result == QuavaRix.AvatarUnregisterResult.Succeed)
		{
			ManagerBase<DataManager>.Instance.DeleteSavedUserData();
			ManagerBase<NetworkManager>.Instance.CloseTownServer();
			SceneHelper.BackToFrontendMenu();
		}
		else
		{
			JobHelper.Run(Jobs.ErrorMessage(po.Result.ToString()));
		}
	}

	public IEnumerator OnAvatarTownLoginVisitAck(QuavaRix.AvatarTownLoginVisitAck po)
	{
		yield break;
	}
}
