namespace Core
{
    /// <summary>
    /// The game's own value-returning delegates, as Core.Action for callbacks.
    /// </summary>
    public delegate TResult Func<TResult>();

    public delegate TResult Func<T, TResult>(T arg);
}
