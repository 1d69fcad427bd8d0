/// <summary>
/// Walk or run to a target.
/// </summary>
public class AgentCharacterMoveToAction : AgentCharacterActionBase
{
    public readonly bool run;
    public readonly bool lookAtPlayer;
    public readonly Reactive.TargetBase targetPos;

    /// <summary>
    /// Passes AgentCharacterActions.MoveTo to the base, so every instance carries that action kind;
    /// the three readonly fields are fixed once construction ends.
    /// </summary>
    public AgentCharacterMoveToAction(bool run, bool lookAtPlayer, Reactive.TargetBase targetPos) : base(AgentCharacterActions.MoveTo)
    {
        this.run = run;
        this.lookAtPlayer = lookAtPlayer;
        this.targetPos = targetPos;
    }
}
