/*
 * Pulls in a pond fish. Enter equips the rod when no tool is equipped, and after one frame Run
 * starts the looping pull clips on the rod and the character. The state never ends itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using QuavaRix.Blueprint;

public class CharacterStatePondFishingPull : CharacterState
{
	public CharacterStatePondFishingPull()
		: base(E_CHARACTER_STATE.POND_FISHING_PULL)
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
        character.ChangeItemAnimation(Socket.RightHand, "fishlooping01");
        character.ChangeCharacterAnimation("fish_looping01");
    }
}
