namespace Reactive
{
    /// <summary>
    /// What a movement or look target points at; each TargetBase subclass names one.
    /// </summary>
    public enum Targets
    {
        Pos,
        Grid,
        Direction,
        Npc,
        Player,
        Object,
        Building,
        Door,
        Room,
        Waypoint,
        SpawnPoint,
        Train,
    }
}
