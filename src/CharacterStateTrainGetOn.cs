/*
 * Enter immediately requests Idle, and Leave makes the character stand in place as it exits.
 */
using Core;
using UnityEngine;

public class CharacterStateTrainGetOn : CharacterState
{
    bool isRun;
    Vector2 targetPos;

    public CharacterStateTrainGetOn(Train train) : base(E_CHARACTER_STATE.TRAIN_GET_ON)
    {

    }

    public override void Enter()
    {
        manager.ChangeState(new CharacterStateIdle(), false);
    }

    public override void Leave()
    {
        character.StandInPlace();
    }
}
