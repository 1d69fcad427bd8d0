/*
 * Plays the change animation, passing the state's reset flag through, then returns to Idle once
 * the animation's reported length has elapsed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterStateChangePart : CharacterState
{
    public CharacterStateChangePart() : base(E_CHARACTER_STATE.CHANGE_PART)
    {
    }

    public override IEnumerator Run()
    {
        float length = character.ChangeCharacterAnimation("change01", reset, false);
        yield return new StateWaitForSeconds(length);
        manager.ChangeState(new CharacterStateIdle(), false);
    }
}
