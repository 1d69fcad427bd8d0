/*
 * Plays the storage animation once, waits for the length it reports, then returns the character to
 * Idle.
 */
using Core;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterStateStorage : CharacterState
{
    public CharacterStateStorage() : base(E_CHARACTER_STATE.STORAGE)
    {

    }

    public override IEnumerator Run()
    {
        float length = character.ChangeCharacterAnimation("storage01", false, false);
        yield return new StateWaitForSeconds(length);
        manager.ChangeState(new CharacterStateIdle(), false);
    }
}
