/*
 * Plays the pick-up animation, waits for the length it reports, then returns the character to
 * Idle.
 */
using Core;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterStatePickUp : CharacterState
{
    public CharacterStatePickUp() : base(E_CHARACTER_STATE.PICK_UP)
    {

    }

    public override IEnumerator Run()
    {
        yield return new StateWaitForSeconds(character.ChangeCharacterAnimation("pick01", false, false));
        manager.ChangeState(new CharacterStateIdle(), false);
    }
}
