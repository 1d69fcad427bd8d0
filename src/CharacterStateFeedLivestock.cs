/*
 * Feeds livestock. For the local player it deselects and faces the animal, and feeds it only when
 * its data exists and reports hunger, then plays the sell animation. Other characters only play
 * the animation as a synced action. Run always ends by switching to idle.
 */
using System;
using System.Collections;
using QuavaRix.Blueprint;
using UnityEngine;

public class CharacterStateFeedLivestock : CharacterState {
	private LivestockController livestockCtrl;
	/// <summary>
	/// Records which branch Run took. It stays None when the player's target was missing or not
	/// hungry, so Leave skips the callback.
	/// </summary>
	private ActionState actionState;
	private Core.Action afterFeedHandler;
	public CharacterStateFeedLivestock(LivestockController livestockCtrl, Core.Action afterFeedHandler) : base(E_CHARACTER_STATE.FEED_LIVESTOCK) {
		this.livestockCtrl = livestockCtrl;
		this.afterFeedHandler = afterFeedHandler;
	}

	/// <summary>
	/// Fires the after-feed callback only when this character really fed the animal and the
	/// animal's data still exists.
	/// </summary>
	public override void Leave() {
		if (actionState == ActionState.DoAction && livestockCtrl.GetData() != null) {
			afterFeedHandler();
		}
	}

	public override IEnumerator Run() {
		if (character is PlayerCharacter) {
			GameObject go = livestockCtrl.GetGameObject();
			UIManager.Instance.DeselectTarget(go);
			character.UpdateTargetAngle(go.transform.position);
			LivestockData livestockData = livestockCtrl.GetData();
			bool canDoAction = (livestockData != null && livestockData.IsHungry());
			if (canDoAction) {
				actionState = ActionState.DoAction;
				livestockCtrl.Feed();
				yield return new StateWaitForSeconds(character.ChangeCharacterAnimation("sell01", false, false));
			}
		}
		else {
			actionState = ActionState.SyncAction;
			yield return new StateWaitForSeconds(character.ChangeCharacterAnimation("sell01", false, false));
		}
		// If the player could not feed, this is reached with no wait, so the state ends at once.
		manager.ChangeState(new CharacterStateIdle());
	}
	private enum ActionState {
		None,
		DoAction,
		SyncAction,
	}
}
