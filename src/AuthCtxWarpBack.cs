/*
 * Returns the avatar to the scene it warped from. The constructor takes the avatar's WarpCtx,
 * clears it on the avatar, and targets the town of the previous scene. The handshake then books
 * that town, opens a TS auth session and pushes a town-visit job. The login-visit ack applies
 * avatar data against the home town, re-enters the previous building for known types, and
 * configures the town with the warp context.
 */
using System.Collections;

public class AuthCtxWarpBack : IAuthContext
{
	protected QuavaRix.ConnectionMode connectionMode;
	private long homeTownID;
	private long townID;
	private int authRetry;
	private WarpContext warpCtx;

	public AuthCtxWarpBack()
	{
		MyAvatarData myAvatar = ManagerBase<DataManager>.Instance.GetMyAvatar();

		connectionMode = QuavaRix.ConnectionMode.ForTownVisit;
		homeTownID = myAvatar.HomeTownID;
		// WarpCtx must be set on the avatar when this is constructed, because its previous scene
		// is read here.
		townID = myAvatar.WarpCtx.preScene.TownID;
		warpCtx = myAvatar.WarpCtx;
		// Cleared on the avatar after copying, so from here on the warp context is reached through
		// this instance.
		myAvatar.WarpCtx = null;
	}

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
			ManagerBase<NetworkManager>.Instance.BeginTSAuthSession(po.TownServerIp, po.TownServerPort, this);
		}
		else
		{
			ManagerBase<NetworkManager>.Instance.ReleaseAuthSessions();

			PayloadJobDispatcher.OnDSTownBooking(po);
		}
	}

	public void OnTSDisconnected()
	{
	}

	public void OnTSAccountAuthAck(QuavaRix.TSAccountAuthAck po)
	{
		if (po.Result == QuavaRix.TSAccountAuthResult.Succeed)
		{
			JobHelper.Push(Jobs.VisitTown(AvatarID, townID, po.SessionId, true, this));
		}
		else if (po.Result == QuavaRix.TSAccountAuthResult.DuplicatedSession && authRetry < 1)
		{
			// One retry only: authRetry goes from 0 to 1, and a second DuplicatedSession takes the
			// failure branch.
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
		if(po.Result == QuavaRix.AvatarTownLoginVisitResult.Succeed)
		{
			ManagerBase<NetworkManager>.Instance.ReleaseAuthSessions();
			FunplusAdapter.TraceRoleLogin(po.AvatarBag.AvatarMoney.Crystal);
			JobHelper.Run(Jobs.ApplyMyData(po.AvatarBag, homeTownID));

			// Any previous scene that is not outdoor counts as indoor. Shop, Aquarium and
			// BeautyShop get a building visit job, while other building types get none but are
			// still passed to ConfigureTownJob as indoor.
			bool visitIndoor = !warpCtx.preScene.IsOutdoor();
			if(visitIndoor)
			{
				if(warpCtx.preScene.BuildingID.idType == IdentifierType.Shop)
				{
					JobHelper.Push(new VisitBuildingJob(warpCtx.preScene.BuildingID, false, warpCtx));
				}
				else if(warpCtx.preScene.BuildingID.idType == IdentifierType.Aquarium)
				{
					JobHelper.Push(new VisitBuildingJob(warpCtx.preScene.BuildingID, false, warpCtx));
				}
				else if(warpCtx.preScene.BuildingID.idType == IdentifierType.BeautyShop)
				{
					JobHelper.Push(new VisitBuildingJob(warpCtx.preScene.BuildingID, false, warpCtx));
				}
			}

			// The warp context is handed to the town setup together with the indoor flag.
			ConfigureTownJob job = new ConfigureTownJob(townID, po.TownBag, visitIndoor, warpCtx);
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
