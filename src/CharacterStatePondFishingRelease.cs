/*
 * Plays the release clips for pond fishing. Enter equips the rod when no tool is held, and after
 * one frame Run sets the rod and character release clips. The state does not change state by
 * itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using QuavaRix.Blueprint;

public class CharacterStatePondFishingRelease : CharacterState
{
	public CharacterStatePondFishingRelease()
		: base(E_CHARACTER_STATE.POND_FISHING_RELEASE)
	{
	}
    
	public override void Enter()
	{
        CharacterBase.EquipmentResource tool = character.GetEquippedTool();
        if (tool == null)
            CharacterHelper.EquipTool(character, BlueprintStorage.Instance.Tables.Equipment[21017], false);
	}
	
    public override IEnumerator Run()
	{
        yield return null;
        character.ChangeItemAnimation(Socket.RightHand, "fishrelease01");
        character.ChangeCharacterAnimation("fish_release01");
    }
}
