/*
 * Waits one frame, then sets the rod and the character to their holding clips. Run ends there, so
 * the state lasts until something else changes it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using QuavaRix.Blueprint;

public class CharacterStatePondFishingHold : CharacterState
{
	public CharacterStatePondFishingHold()
		: base(E_CHARACTER_STATE.POND_FISHING_HOLD)
	{
	}
	
	public override IEnumerator Run()
	{
        yield return null;
        character.ChangeItemAnimation(Socket.RightHand, "fishhold01");
        character.ChangeCharacterAnimation("fish_hold01");
	}
}
