/*
 * Plays the equip animation and switches the player's UI from its normal state to the basic state.
 * It then returns to Idle once the animation length has elapsed.
 */
using Core;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterStateEquip : CharacterState
{
    public CharacterStateEquip() : base(E_CHARACTER_STATE.EQUIP)
    {

    }

    public override IEnumerator Run()
    {
        float length = character.ChangeCharacterAnimation("equip01", false, true);
        if( character is PlayerCharacter)
        {

            // Only the Normal UI state is switched; any other UI state is left as it is.
            if (ManagerBase<UIManager>.Instance.GetCurrentState() == UIState.Normal)
            {
                ManagerBase<UIManager>.Instance.ChangeToBasicState();
            }
        }
        yield return new StateWaitForSeconds(length);
        manager.ChangeState(new CharacterStateIdle(), false);
    }
}
