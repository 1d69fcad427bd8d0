/// <summary>
/// A character action given to an agent, kept so the agent's movement can be replayed when a
/// saved sequence context is restored.
/// </summary>
public abstract class AgentCharacterActionBase
{
    public readonly AgentCharacterActions actionType;

    protected AgentCharacterActionBase(AgentCharacterActions actionType)
    {
        this.actionType = actionType;
    }
}
