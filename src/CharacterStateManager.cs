/// <summary>
/// Binds each state it enters to this one character through Setup, passing the reset flag along.
/// For the player character it logs the entered state's type name as scene data. The one-argument
/// ChangeState always passes reset as false.
/// </summary>
public class CharacterStateManager : StateManager
{
    CharacterBase character;

    public CharacterStateManager(CharacterBase character)
    {
        this.character = character;
    }

    public bool ChangeState(StateBase nextState)
    {
        return ChangeState(nextState, false);
    }

    protected override void OnSetupState(StateBase state, bool reset)
    {
        (state as CharacterState).Setup(character, reset);
    }

    protected override void OnChangeState(StateBase prevState, StateBase nextState)
    {
        if(character is PlayerCharacter){
            ManagerBase<EventLogManager>.Instance.SetSceneData(EventKeys.PlayerState, nextState.GetType().ToString());
        }
    }
}
