/*
 * Plays the door-opening animation with the character's shadow attached to the spine and counts
 * time until the clip length has passed, then returns to Idle. Leave detaches the shadow on any
 * exit.
 */
using Core;
using UnityEngine;

public class CharacterStateOpenDoor : CharacterStateMoveBase
{
    float idleTimer;

    public CharacterStateOpenDoor(Door door) : base(E_CHARACTER_STATE.OPEN_DOOR)
    {

    }

    public override void Enter()
    {
        character.GetComponent<CharacterShadow>().AttachToSpine();
        idleTimer = 0.0f;
        walkLength = character.ChangeCharacterAnimation("dooropen01", false, false);
    }

    public override void Leave()
    {
        character.GetComponent<CharacterShadow>().ReleaseFromSpine();
    }

    public override void Update()
    {
        idleTimer += Time.deltaTime;
        if (idleTimer >= walkLength)
        {
            manager.ChangeState(new CharacterStateIdle(), false);
        }
    }
}
