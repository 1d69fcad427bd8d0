/// <summary>
/// A manager whose state may be touched from other threads; members lock syncRoot around it.
/// </summary>
public class LockableManagerBase<T> : ManagerBase<T> where T : class, new()
{
    protected readonly object syncRoot = new object();
}
