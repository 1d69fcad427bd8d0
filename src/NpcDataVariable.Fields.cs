/// <summary>
/// The state of NpcDataVariable that its other half reads.
/// </summary>
public partial class NpcDataVariable
{
    private NpcData npcData;
}
