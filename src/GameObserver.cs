using UniRx;

/// <summary>
/// The observer at the end of every start-up chain: a step that fails stops the chain, and its
/// result is shown to the player the way server results are.
/// </summary>
public class GameObserver : IObserver<SystemResult>
{
    public static IObserver<SystemResult> GetGameObserver()
    {
        return new GameObserver();
    }

    public void OnNext(SystemResult value)
    {
    }

    public void OnCompleted()
    {
    }

    /// <summary>
    /// A failure without a result of its own is shown as an unknown result.
    /// </summary>
    public void OnError(System.Exception error)
    {
        SystemResultException resultException = error as SystemResultException;
        SystemResult result = resultException != null
            ? resultException.SystemResult
            : new SystemResult(SystemResultCode.UnknownResult, error.ToString());

        LCon.LogWarning("Start-up step failed: {0}", result.resultCode);
        ManagerBase<UIManager>.Instance.ProcessSystemResult(result);
    }
}
