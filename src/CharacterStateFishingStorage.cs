/*
 * Plays the stow clip after fishing, waits for the clip length that ChangeCharacterAnimation
 * returns, and returns to idle. On leaving, it unequips the tool through a job pushed to JobHelper
 * rather than calling it directly.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterStateFishingStorage : CharacterState
{
    public CharacterStateFishingStorage()
        : base(E_CHARACTER_STATE.FISHING_STORAGE)
    {
    }
    
	public override void Leave()
    {
        JobHelper.Push(() => {
            CharacterHelper.UnequipTool(character, true);
        });
    }
    
    public override IEnumerator Run()
    {
		float waitTime = character.ChangeCharacterAnimation("fish_storage01");
        yield return new StateWaitForSeconds(waitTime);
        manager.ChangeState(new CharacterStateIdle());
    }
}
