/// <summary>
/// Move along the waypoints of a target in a play mode.
/// </summary>
public class AgentCharacterMoveAlongAction : AgentCharacterActionBase
{
    public readonly CharacterBase.WaypointPlayMode playMode;
    public readonly bool connectStartPos;
    public readonly Reactive.TargetBase targetPos;

    public AgentCharacterMoveAlongAction(CharacterBase.WaypointPlayMode playMode, bool connectStartPos, Reactive.TargetBase targetPos) : base(AgentCharacterActions.MoveAlong)
    {
        this.playMode = playMode;
        this.connectStartPos = connectStartPos;
        this.targetPos = targetPos;
    }
}
