/*
 * Plays the cast animation on the character and rod with a cast sound, waits for the character
 * clip, then moves to the hold state. Leave drops the cork at the stored position with the target
 * fish ID and habitat.
 */
using System.Collections;
using QuavaRix.Blueprint;
using UnityEngine;

public class CharacterStateFishingCasting : CharacterState {
	private Vector3 corkTargetPos;
	private QuavaRix.Blueprint.FishHabitat habitat;
	private int targetFishRefID;
	/// <summary>
	/// Not used here; it is passed on to the hold state, which destroys it when that state is left.
	/// </summary>
	private GameObject fishingSpotFX;
	public CharacterStateFishingCasting(Vector3 corkTargetPos, int targetFishRefID, 
	                                    FishHabitat habitat, GameObject fishingSpotFX) : base(E_CHARACTER_STATE.FISHING_CASTING) {
		this.corkTargetPos = corkTargetPos;
		this.targetFishRefID = targetFishRefID;
		this.habitat = habitat;
		this.fishingSpotFX = fishingSpotFX;
	}

	public override void Leave() {
		character.fishingrod.DropCork(corkTargetPos, targetFishRefID, habitat);
	}

	public override IEnumerator Run() {
		character.ChangeItemAnimation(QuavaRix.Blueprint.Socket.RightHand, "fishcasting01");
		float length = character.ChangeCharacterAnimation("fish_casting01", false, false);
		SoundManager.Instance.PlayPosition(0, "3D-Fish-Cast", 0.8f, false, character.transform.position);
		yield return new StateWaitForSeconds(length);
		manager.ChangeState(new CharacterStateFishingHold(fishingSpotFX));
	}
}
