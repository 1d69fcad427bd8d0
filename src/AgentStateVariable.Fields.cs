/// <summary>
/// The state of AgentStateVariable that its other half reads.
/// </summary>
public partial class AgentStateVariable
{
    private AgentData agentData;
}
