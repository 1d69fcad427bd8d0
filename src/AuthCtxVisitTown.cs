/*
 * Connects to another town for a visit. The constructor fixes the target town and remembers the
 * home town, and DS auth books the target. The booking outcome is left in the public result,
 * townServerIp and townServerPort fields. A TS session is opened from here only on a
 * duplicate-session retry. The login-visit ack applies avatar data against the home town and
 * configures the visited town outdoors.
 */
using System.Collections;

public class AuthCtxVisitTown : IAuthContext
{
	public enum Result
	{
		/// <summary>
		/// Stays NotRespond until a DS disconnect or a booking ack sets it.
		/// </summary>
		NotRespond = 0,
		Failed,
		Succeed,
	}

	protected QuavaRix.ConnectionMode connectionMode;
	private long townID;
	/// <summary>
	/// Captured at construction so that avatar data is applied against the home town, not the
	/// visited one.
	/// </summary>
	private long homeTownID;
	private int authRetry;

	public Result result;
	public string townServerIp;
	public int townServerPort;

	private AuthCtxVisitTown() { }

	public AuthCtxVisitTown(long townID)
	{
		MyAvatarData myAvatar = ManagerBase<DataManager>.Instance.GetMyAvatar();

		this.townID = townID;
		this.homeTownID = myAvatar.HomeTownID;
		connectionMode = QuavaRix.ConnectionMode.ForTownVisit;
	}

	public long UserID { get { return GameManager.Account.UserID; } }
	public long AvatarID { get { return GameManager.Account.AvatarID; } }

	public QuavaRix.ConnectionMode ConnectionMode { get { return connectionMode; } }

	public void OnDSDisconnected()
	{
		result = Result.Failed;
	}

	public void OnDSAccountAuthAck(QuavaRix.DSAccountAuthAck po)
	{
		if (po.Result == QuavaRix.DSAccountAuthResult.Succeed)
		{
			NetworkHelper.SendTownBooking(townID, this);
		}
		else
		{
			ManagerBase<NetworkManager>.Instance.ReleaseAuthSessions();
			
			PayloadJobDispatcher.OnDSAccountAuthAck(po);
		}
	}

	public void OnDSTownBookingAck(QuavaRix.DSTownBookingAck po)
	{
		if (po.Result == QuavaRix.DSTownBookingResult.Succeed)
		{
			result = Result.Succeed;
			townServerIp = po.TownServerIp;
			townServerPort = po.TownServerPort;

			// On the first booking only the result and address are stored; after a
			// DuplicatedSession retry (authRetry 1) the TS session is opened here directly.
			if(authRetry > 0)
			{
				ManagerBase<NetworkManager>.Instance.BeginTSAuthSession(townServerIp, townServerPort, this);
			}
		}
		else
		{
			result = Result.Failed;
			
			ManagerBase<NetworkManager>.Instance.ReleaseAuthSessions();
			
			PayloadJobDispatcher.OnDSTownBooking(po);
		}
	}

	public void OnTSDisconnected()
	{
	}

	public void OnTSAccountAuthAck(QuavaRix.TSAccountAuthAck po)
	{
		if(po.Result==QuavaRix.TSAccountAuthResult.Succeed)
		{
			JobHelper.Push(Jobs.VisitTown(AvatarID, townID, po.SessionId, true, this));
		}
		else if (po.Result == QuavaRix.TSAccountAuthResult.DuplicatedSession && authRetry < 1)
		{
			// Allows one retry: authRetry goes from 0 to 1, and a second duplicate answer falls
			// into the failure branch.
			authRetry++;
			JobHelper.Push(Jobs.WaitAndReconnect(authRetry, this));
		}
		else
		{
			ManagerBase<NetworkManager>.Instance.ReleaseAuthSessions();
			
			PayloadJobDispatcher.OnTSAccountAuth(po);
		}
	}
	
	public void OnAvatarRegisterAck(QuavaRix.AvatarRegisterAck po)
	{
	}
	
	public void OnAvatarUnregisterAck(QuavaRix.AvatarUnregisterAck po)
	{
	}

	public IEnumerator OnAvatarTownLoginVisitAck(QuavaRix.AvatarTownLoginVisitAck po)
	{
		if(po.Result==QuavaRix.AvatarTownLoginVisitResult.Succeed)
		{
			ManagerBase<NetworkManager>.Instance.ReleaseAuthSessions();
			FunplusAdapter.TraceRoleLogin(po.AvatarBag.AvatarMoney.Crystal);
			JobHelper.Run(Jobs.ApplyMyData(po.AvatarBag, homeTownID));

			// Indoor is always false, so the visited town starts outdoors.
			ConfigureTownJob job = new ConfigureTownJob(townID, po.TownBag, false);
			IEnumerator routine = job.Do();
			while (routine.MoveNext())
			{
				yield return routine.Current;
			}
		}
		else
		{
			ManagerBase<NetworkManager>.Instance.ReleaseAuthSessions();
			
			PayloadJobDispatcher.OnAvatarTownLoginVisit(po);
		}
	}
}
