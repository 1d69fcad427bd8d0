/*
 * Plays the idle animation and polls once per frame. When the character has a pending move of more
 * than 0.0001 units, it hands over to Walk.
 */
using Core;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterStateIdle : CharacterState
{
    public CharacterStateIdle() : base(E_CHARACTER_STATE.IDLE)
    {
    }

    public override void Enter()
    {
        character.ChangeCharacterAnimation("idle01", reset, false);
    }

    public override IEnumerator Run()
    {
        while (true)
        {
            if (character.DistanceToStop > 0.0001f)
            {
                manager.ChangeState(new CharacterStateWalk(), false);
                break;
            }

            yield return null;
        }
    }
}
