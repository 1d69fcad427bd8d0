namespace Core
{
    /// <summary>
    /// The game's own callback delegates, kept apart from System's so callers name them as Core.Action.
    /// </summary>
    public delegate void Action();

    public delegate void Action<T>(T arg);

    public delegate void Action<T1, T2>(T1 arg1, T2 arg2);
}
