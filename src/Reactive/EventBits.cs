namespace Reactive
{
    /// <summary>
    /// Kinds of events an agent state waits for; a state's WaitEventMask ORs the kinds it takes.
    /// </summary>
    [System.Flags]
    public enum EventBits : uint
    {
        None = 0,
        WorldAction = 1 << 0,
        CharacterAction = 1 << 1,
        PlayerAction = 1 << 2,
        UIAction = 1 << 3,
    }
}
