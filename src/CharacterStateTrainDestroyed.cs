/// <summary>
/// Adds no behaviour of its own beyond the train-destroyed state ID.
/// </summary>
public class CharacterStateTrainDestroyed : CharacterState {

    public CharacterStateTrainDestroyed() : base(E_CHARACTER_STATE.TRAIN_DESTROYED) { }
}
