/// <summary>
/// Follow a target, walking or running.
/// </summary>
public class AgentCharacterFollowAction : AgentCharacterActionBase
{
    public readonly bool run;
    public readonly Reactive.TargetBase targetPos;

    public AgentCharacterFollowAction(bool run, Reactive.TargetBase targetPos) : base(AgentCharacterActions.Follow)
    {
        this.run = run;
        this.targetPos = targetPos;
    }
}
