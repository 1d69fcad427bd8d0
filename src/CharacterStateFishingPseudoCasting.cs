/*
 * Plays the same cast animation and sound as the real casting state and then moves to hold, but it
 * keeps no target fish. Leave drops the cork with a fish ID of 0 at the stored position and
 * habitat.
 */
using System.Collections;
using QuavaRix.Blueprint;
using UnityEngine;

public class CharacterStateFishingPseudoCasting : CharacterState {
	private Vector3 corkTargetPos;
	private QuavaRix.Blueprint.FishHabitat habitat;
	private GameObject fishingSpotFX;
	public CharacterStateFishingPseudoCasting(Vector3 corkTargetPos, FishHabitat habitat, GameObject fishingSpotFX) : base(E_CHARACTER_STATE.FISHING_PSEUDO_CASTING) {
		this.corkTargetPos = corkTargetPos;
		this.habitat = habitat;
		this.fishingSpotFX = fishingSpotFX;
	}

	public override void Leave() {
		// Passes 0 where the casting state passes its stored target fish ID.
		character.fishingrod.DropCork(corkTargetPos, 0, habitat);
	}
	
	public override IEnumerator Run() {
		character.ChangeItemAnimation(QuavaRix.Blueprint.Socket.RightHand, "fishcasting01");
		float length = character.ChangeCharacterAnimation("fish_casting01", false, false);
		SoundManager.Instance.PlayPosition(0, "3D-Fish-Cast", 0.8f, false, character.transform.position);
		yield return new StateWaitForSeconds(length);
		manager.ChangeState(new CharacterStateFishingHold(fishingSpotFX));
	}
}
