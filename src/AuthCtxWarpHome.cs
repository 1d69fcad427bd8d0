/*
 * Brings the player's avatar back to its home town through a chain of steps: account auth on the
 * DS, a town booking, account auth on the TS at the address the booking returns, then the town
 * login visit. Each ack handler either starts the next step with this same context or, on failure,
 * releases the auth sessions and hands the ack to PayloadJobDispatcher. The constructor fixes the
 * target town once, so every step works on the same town ID.
 */
using System.Collections;
using QuavaRix;


public class AuthCtxWarpHome : IAuthContext
{
    /// <summary>
    /// Set to ForTownVisit in the constructor and only read afterwards, through the ConnectionMode
    /// property.
    /// </summary>
    protected ConnectionMode connectionMode;
    private long  townID;
    /// <summary>
    /// Counts retries after a DuplicatedSession reply; it starts at 0 for each instance, so at most
    /// one retry happens.
    /// </summary>
    private int   authRetry;

    public AuthCtxWarpHome()
    {
        MyAvatarData avatar = ManagerBase<DataManager>.Instance.GetMyAvatar();

        connectionMode = ConnectionMode.ForTownVisit;
        townID = avatar.HomeTownID;

        // Stores the current scene's warp context on the avatar when the context is built, before
        // any ack arrives.
        avatar.WarpCtx = SceneHelper.GetCurrentWarpContext<WarpContext>();
    }

    /////////////////////////////////////////////////////////
    // IAuthContext interface

    public long UserID
    {
        get { return GameManager.Account.UserID; }
    }

    public long AvatarID
    {
        get { return GameManager.Account.AvatarID; }
    }

    public ConnectionMode ConnectionMode
    {
        get { return connectionMode; }
    }

    public void OnDSDisconnected()
    {
    }

    // receive handlers
    public void OnDSAccountAuthAck(DSAccountAuthAck po)
    {
        if (po.Result == DSAccountAuthResult.OK)
        {
            NetworkHelper.SendTownBooking(townID, this);
        }
        else
        {
            ManagerBase<NetworkManager>.Instance.ReleaseAuthSessions();

            PayloadJobDispatcher.OnDSAccountAuthAck(po);
        }
    }

    public void OnDSTownBookingAck(DSTownBookingAck po)
    {
        if (po.Result == DSTownBookingResult.OK)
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

    public void OnTSAccountAuthAck(TSAccountAuthAck po)
    {
        if (po.Result == TSAccountAuthResult.OK)
        {
            JobHelper.Push(Jobs.VisitTown(AvatarID, townID, po.SessionId, true, this));
        }
        else if (po.Result == TSAccountAuthResult.DuplicatedSession && authRetry < 1)
        {
            authRetry++;
            JobHelper.Push(Jobs.WaitAndReconnect(authRetry, this));
        }
        else
        {
            ManagerBase<NetworkManager>.Instance.ReleaseAuthSessions();

            PayloadJobDispatcher.OnTSAccountAuth(po);
        }
    }

    public void OnAvatarRegisterAck(AvatarRegisterAck po)
    {
    }

    public void OnAvatarUnregisterAck(AvatarUnregisterAck po)
    {
    }

    /// <summary>
    /// Runs as a coroutine: on OK it forwards every step of ConfigureTownJob.Do through its own
    /// enumerator, so the caller's iteration waits until town configuration finishes.
    /// </summary>
    public IEnumerator OnAvatarTownLoginVisitAck(AvatarTownLoginVisitAck po)
    {
        if (po.Result == AvatarTownLoginVisitResult.OK)
        {
            // Sessions are released on both outcomes of this final ack.
            ManagerBase<NetworkManager>.Instance.ReleaseAuthSessions();

            FunplusAdapter.TraceRoleLogin(po.AvatarBag.AvatarMoney.Crystal);
            JobHelper.Run(Jobs.ApplyMyData(po.AvatarBag, townID));

            // The town is configured for indoors; the house visit queued here, as the start queues
            // it, brings the player home into the house and finishes the configuration.
            JobHelper.Push(new VisitHouseJob(true, null));
            var job = new ConfigureTownJob(townID, po.TownBag, true, null);
            var routine = job.Do();
            while (routine.MoveNext())
                yield return routine.Current;
        }
        else
        {
            ManagerBase<NetworkManager>.Instance.ReleaseAuthSessions();

            PayloadJobDispatcher.OnAvatarTownLoginVisit(po);
        }
    }
}
