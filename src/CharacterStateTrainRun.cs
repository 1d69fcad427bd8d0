/*
 * Seats a character on a train. Enter saves its parent, reparents it to the train socket at zero
 * local offset and rotation, and sets the riding flag. Update waits for the train to stop, then
 * hands over to the get-off state. Leave restores the parent and places the character at the
 * passenger position and height.
 */
using UnityEngine;

public class CharacterStateTrainRun : CharacterState {
    private Train train;
    private Transform parent; // 앉기전의 부모.
    public CharacterStateTrainRun(Train train) : base(E_CHARACTER_STATE.TRAIN_RUN) {
        this.train = train;
    }

    public override void Enter() {
        parent = character.transform.parent;
        character.transform.parent = train.GetTrainSocket();
        character.transform.localPosition = Vector3.zero;
        character.transform.eulerAngles = new Vector3(0f, 0f, 0f);
        character.onRiding = true;
        character.ChangeCharacterAnimation("idle01", false, false);
    }

    public override void Leave() { 
        character.transform.parent = parent;
        character.onRiding = false;
        character.SetPosition(train.GetPassengerLogicPos());
        character.SetHeight(train.GetPassengerHeight());
        character.UpdateTargetPosition(train.GetBoardingPhysicPos());
    }
    public override void Update() {
        if (train.trainState == Train.E_TRAIN_STATE.STOP) {
            manager.ChangeState(new CharacterStateTrainGetOff(train));
        }
    }
}
