/*
 * Starts the beauty-wait animation on entry and does nothing further.
 */
using UnityEngine;

public class CharacterStateBeautyWait : CharacterState {

	public CharacterStateBeautyWait() : base(E_CHARACTER_STATE.BEAUTY_WAIT) { }

	public override void Enter() {
		character.ChangeCharacterAnimation("beauty_wait01", false, false);
	}
}
