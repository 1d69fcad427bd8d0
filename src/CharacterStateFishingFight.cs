/*
 * Plays the fight animation on the character and on the right-hand item, waits for the character
 * clip's length, then moves on to the looping state.
 */
using System.Collections;

public class CharacterStateFishingFight : CharacterState {
	public CharacterStateFishingFight() : base(E_CHARACTER_STATE.FISHING_FIGHT) { }

	public override IEnumerator Run() {
		character.ChangeItemAnimation(QuavaRix.Blueprint.Socket.RightHand, "fishfight01");
		float length = character.ChangeCharacterAnimation("fish_fight01", false, false);
		yield return new StateWaitForSeconds(length);
		manager.ChangeState(new CharacterStateFishingLooping());
	}
}
