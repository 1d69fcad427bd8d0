/// <summary>
/// Holds the emotion a character is playing, beside its body state; empty when it plays none.
/// </summary>
public class EmotionStateManager : StateManager
{
    private CharacterBase character;

    public EmotionStateManager(CharacterBase character)
    {
        this.character = character;
    }

    /// <summary>
    /// A new emotion always restarts, even when it is the one already playing.
    /// </summary>
    public bool ChangeState(StateBase nextState)
    {
        return ChangeState(nextState, true);
    }

    protected override void OnSetupState(StateBase state, bool reset)
    {
        (state as EmotionStateBase).Setup(character);
    }
}
