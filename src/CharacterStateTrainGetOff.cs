/*
 * Walks a passenger off a stopped train. Enter places the character at the train's passenger
 * position and aims it at the boarding point. Update moves it at walk speed until it arrives, then
 * goes idle.
 */
using UnityEngine;

public class CharacterStateTrainGetOff : CharacterStateMoveBase {
    private Train train;

    public CharacterStateTrainGetOff(Train train) : base(E_CHARACTER_STATE.TRAIN_GET_OFF) {
        this.train = train;
    }

    public override void Enter() {
        character.SetPosition(train.GetPassengerLogicPos());
        character.UpdateTargetPosition(train.GetBoardingPhysicPos());
        walkLength = character.ChangeCharacterAnimation("walk01", false, false);
    }

    public override void Leave() {
        // Leave reports town loading as finished only for the local player, and only if it has not
        // already finished.
        if (character is PlayerCharacter && !DataManager.Instance.townLoadFinished) {
            NetworkHelper.SendTownLoadFinished();
        }
        character.onRiding = false;
    }

    public override void Update() {
        if (character is PlayerCharacter) {
            this.PlayWalkSound(Time.deltaTime, false);
        }
        character.Move(character.WalkSpeed);
        // The tiny threshold treats floating-point leftovers as arrival at the target.
        if (character.DistanceToStop <= 0.0001f) {
            manager.ChangeState(new CharacterStateIdle());
        }
    }
}
