/// <summary>
/// Shows the idle animation on entry and has no timed exit of its own.
/// </summary>
public class CharacterStateHairCut : CharacterState {

    public CharacterStateHairCut() : base(E_CHARACTER_STATE.HAIR_CUT) { }

    public override void Enter() {
        character.ChangeCharacterAnimation("idle01", false, false);
    }
}
