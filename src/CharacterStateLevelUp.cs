/*
 * Spawns the event-scene effect at the character's position and rotation, stops movement, plays
 * the level-up animation to its end and goes idle. Leave unassigns the FX ID given to the
 * constructor when that ID is nonzero.
 */
using System.Collections;
using UnityEngine;

public class CharacterStateLevelUp : CharacterState {

	long levelUpFxID;

	public CharacterStateLevelUp(long levelUpFxID) : base(E_CHARACTER_STATE.LEVEL_UP) {
		this.levelUpFxID = levelUpFxID;
	}

	public override void Leave() {
		if (levelUpFxID != 0)
		{
			ManagerBase < AssetChangesetManager >.Instance.UnassignFX(levelUpFxID);
		}
	}

	public override IEnumerator Run() {
		// The spawned effect is not kept in a field, so this state never removes it.
		GameObject levelUpEffect = ResourceHelper.SpawnPrefab(E_BUNDLE_TYPE.FX, "FX_EventScene");
		levelUpEffect.transform.position = character.transform.position;
		levelUpEffect.transform.eulerAngles = character.transform.eulerAngles;

		character.StopMove(true);

		yield return new StateWaitForSeconds(character.ChangeCharacterAnimation("levelup01", false, false));

		manager.ChangeState(new CharacterStateIdle());
	}
}
