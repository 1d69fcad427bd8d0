/*
 * Casts the pond fishing rod. It equips the rod from the equipment table, waits a frame, then
 * plays the equip clip and the casting clips, waiting each returned length. It finishes by
 * switching to the hold state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using QuavaRix.Blueprint;

public class CharacterStatePondFishingCast : CharacterState
{
	public CharacterStatePondFishingCast()
		: base(E_CHARACTER_STATE.POND_FISHING_CAST)
	{
	}
	
    public override void Leave()
    {
    }
    
	public override IEnumerator Run()
	{
        CharacterHelper.EquipTool(character, BlueprintStorage.Instance.Tables.Equipment[21017], false);
        yield return null;
        float waitTime = character.ChangeCharacterAnimation("equip01");
        yield return new StateWaitForSeconds(waitTime);
        character.ChangeItemAnimation(Socket.RightHand, "fishcasting01");
        waitTime = character.ChangeCharacterAnimation("fish_casting01");
        yield return new StateWaitForSeconds(waitTime);
        character.ChangeState(new CharacterStatePondFishingHold());
	}
}
