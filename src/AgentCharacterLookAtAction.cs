/// <summary>
/// Turn to a target, stepping or turning at once.
/// </summary>
public class AgentCharacterLookAtAction : AgentCharacterActionBase
{
    public readonly bool step;
    public readonly Reactive.TargetBase targetPos;

    public AgentCharacterLookAtAction(bool step, Reactive.TargetBase targetPos) : base(AgentCharacterActions.LookAt)
    {
        this.step = step;
        this.targetPos = targetPos;
    }
}
