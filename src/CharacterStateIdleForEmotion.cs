/*
 * Holds the idle animation while a facial expression plays, and stops that expression when the
 * state is left.
 */
using Core;
using UnityEngine;

public class CharacterStateIdleForEmotion : CharacterState
{
    public CharacterStateIdleForEmotion() : base(E_CHARACTER_STATE.IDLE_FOR_EMOTION){ }

    public override void Enter()
    {
        character.ChangeCharacterAnimation("idle01", reset, false);
    }

    public override void Leave()
    {
        character.StopFacialExpression();
    }
}
