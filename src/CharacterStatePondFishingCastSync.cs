/*
 * Replays a pond-fishing cast that ends at a given cork position, using the same equip and casting
 * clips as the plain cast state. After casting, it drops the cork at that position if the
 * character has a rod object, then moves to hold. It reports the same state id as the plain cast,
 * and the leave handler runs whenever the state is left.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using QuavaRix.Blueprint;

public class CharacterStatePondFishingCastSync : CharacterState
{
	public CharacterStatePondFishingCastSync(Vector3 corkPos, Core.Action leaveHandler)
		: base(E_CHARACTER_STATE.POND_FISHING_CAST)
	{
        this.corkPos = corkPos;
        this.leaveHandler = leaveHandler;
	}
	
    public override void Leave()
    {
        if (leaveHandler != null)
            leaveHandler();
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
        if (character.pondFishingrod != null)
            character.pondFishingrod.DropCork(corkPos);
        character.ChangeState(new CharacterStatePondFishingHold());
	}
    
    private Vector3 corkPos;
    private Core.Action leaveHandler;
}
