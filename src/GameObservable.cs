using UniRx;

/// <summary>
/// Start-up steps shared by the scene mains, each an observable that completes when its work is
/// done or started, so the steps run one after another in Observable.Concat.
/// </summary>
public static class GameObservable
{
    /// <summary>
    /// Loads the tables and other game data; a failure ends the chain with Data_PreloadException.
    /// </summary>
    public static IObservable<SystemResult> GetObservable_PreloadGameData()
    {
        return Observable.Create<SystemResult>(observer =>
        {
            try
            {
                ManagerBase<DataManager>.Instance.PreloadData();
            }
            catch (System.Exception e)
            {
                observer.OnError(new SystemResultException(new SystemResult(SystemResultCode.Data_PreloadException, e.ToString())));
                return Disposable.Empty;
            }

            observer.OnNext(SystemResult.Success);
            observer.OnCompleted();
            return Disposable.Empty;
        });
    }

    /// <summary>
    /// Books the town that the login gave; the auth context goes on from the booking answer to the
    /// town server and loads the town scene. Completes as soon as the booking is sent.
    /// </summary>
    public static IObservable<SystemResult> GetObservable_VisitTown(AuthCtxStart authCtx)
    {
        return Observable.Create<SystemResult>(observer =>
        {
            NetworkHelper.SendTownBooking(authCtx.TownID, authCtx);

            observer.OnNext(SystemResult.Success);
            observer.OnCompleted();
            return Disposable.Empty;
        });
    }
}
