/// <summary>
/// Put the character into a state.
/// </summary>
public class AgentCharacterChangeStateAction : AgentCharacterActionBase
{
    public readonly CharacterState state;

    public AgentCharacterChangeStateAction(CharacterState state) : base(AgentCharacterActions.ChangeState)
    {
        this.state = state;
    }
}
