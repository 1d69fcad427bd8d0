/// <summary>
/// Stand in place, optionally facing the player or stepping away when the player comes within range.
/// </summary>
public class AgentCharacterStandAction : AgentCharacterActionBase
{
    public readonly bool lookAtPlayer;
    public readonly bool stepAwayFromPlayer;
    public readonly float range;

    public AgentCharacterStandAction(bool lookAtPlayer, bool stepAwayFromPlayer, float range) : base(AgentCharacterActions.Stand)
    {
        this.lookAtPlayer = lookAtPlayer;
        this.stepAwayFromPlayer = stepAwayFromPlayer;
        this.range = range;
    }
}
