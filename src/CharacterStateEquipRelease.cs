/*
 * Plays the "chang01" animation once and, after its reported length has elapsed, hands the
 * character back to the Idle state.
 */
using Core;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterStateEquipRelease : CharacterState
{
    public CharacterStateEquipRelease() : base(E_CHARACTER_STATE.EQUIP_RELEASE)
    {

    }

    public override IEnumerator Run()
    {
        float length = character.ChangeCharacterAnimation("chang01", false, true);
        yield return new StateWaitForSeconds(length);
        manager.ChangeState(new CharacterStateIdle(), false);
    }
}
