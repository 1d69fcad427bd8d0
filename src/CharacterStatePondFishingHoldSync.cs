/*
 * Puts a character straight into the holding pose with the cork already out. It equips the rod,
 * loads parts, and drops the cork at the given position if a rod object exists. After a frame it
 * switches to the plain hold state. It reports the hold state id, and the leave handler runs
 * whenever the state is left.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using QuavaRix.Blueprint;

public class CharacterStatePondFishingHoldSync : CharacterState
{
	public CharacterStatePondFishingHoldSync(Vector3 corkPos, Core.Action leaveHandler)
		: base(E_CHARACTER_STATE.POND_FISHING_HOLD)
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
        character.EnsurePartsLoaded();
        if (character.pondFishingrod != null)
            character.pondFishingrod.DropCork(corkPos);
        yield return null;
        manager.ChangeState(new CharacterStatePondFishingHold(), true);
	}
    
    private Vector3 corkPos;
    private Core.Action leaveHandler;
}
