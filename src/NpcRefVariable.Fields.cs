using QuavaRix.Blueprint;

/// <summary>
/// The state of NpcRefVariable that its other half reads.
/// </summary>
public partial class NpcRefVariable
{
    private Npc npcRef;
}
