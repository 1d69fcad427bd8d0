/*
 * Aborts pond fishing. After one frame it plays the strike sound at the character. If a tool is
 * still equipped, it plays the strike clips and waits their length; either way it then returns to
 * idle. Leave unequips any remaining tool and calls the optional leave handler.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using QuavaRix.Blueprint;

public class CharacterStatePondFishingCancel : CharacterState
{
	public CharacterStatePondFishingCancel(Core.Action leaveHandler = null)
		: base(E_CHARACTER_STATE.POND_FISHING_CANCEL)
	{
        this.leaveHandler = leaveHandler;
	}
    
	public override void Enter()
	{
	}
	
    public override void Leave()
    {
        if (character.GetEquippedTool() != null)
            CharacterHelper.UnequipTool(character, false);
	    if (leaveHandler != null)
	        leaveHandler();
    }
	
	public override IEnumerator Run()
	{
        // The one-frame yield delays the sound and clips until the frame after the state starts.
        yield return null;
        
        ManagerBase<SoundManager>.Instance.PlayPosition(0, "3D-Fish-Strike", 0.8f, false, character.transform.position);
        
        if (character.GetEquippedTool() != null)
        {
            character.ChangeItemAnimation(Socket.RightHand, "fishstrike01");
            float waitTime = character.ChangeCharacterAnimation("fish_strike01");
            yield return new StateWaitForSeconds(waitTime);
        }
        
        manager.ChangeState(new CharacterStateIdle());
	}
    
    private Core.Action leaveHandler;
}
