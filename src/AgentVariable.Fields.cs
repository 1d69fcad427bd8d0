/// <summary>
/// The state of AgentVariable that its other half reads.
/// </summary>
public partial class AgentVariable
{
    private AgentData agentData;
    private NpcData npcData;
    private NpcRefVariable npcRefVar;
    private NpcDataVariable npcDataVar;
}
