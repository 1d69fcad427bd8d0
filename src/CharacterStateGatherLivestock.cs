/*
 * For the local player, faces the livestock and calls the controller's Feed, then plays the buy
 * animation. This happens only when the animal's data exists and reports a product. Other
 * characters only play the animation as a synced action. Run always ends in idle.
 */
using System;
using System.Collections;
using QuavaRix.Blueprint;
using UnityEngine;

public class CharacterStateGatherLivestock : CharacterState {
	private LivestockController livestockCtrl;
	/// <summary>
	/// Stays None when the player's target had no data or no product. In that case Run goes idle
	/// without waiting and Leave does nothing.
	/// </summary>
	private ActionState actionState;
	private Core.Action afterGatherHandler;
	public CharacterStateGatherLivestock(LivestockController livestockCtrl, Core.Action afterGatherHandler) : base(E_CHARACTER_STATE.FEED_LIVESTOCK) {
		this.livestockCtrl = livestockCtrl;
		this.afterGatherHandler = afterGatherHandler;
	}
	public override IEnumerator Run()
	{
		if (character is PlayerCharacter) {
			character.UpdateTargetAngle(livestockCtrl.GetGameObject().transform.position);
			LivestockData livestockData = livestockCtrl.GetData();
			bool canDoAction = (livestockData != null && livestockData.HasProduct());

			if (canDoAction) {
				actionState = ActionState.DoAction;
				livestockCtrl.Feed();
				yield return new StateWaitForSeconds(character.ChangeCharacterAnimation("buy01", false, false));
			}
		}
		else {
			actionState = ActionState.SyncAction;
			yield return new StateWaitForSeconds(character.ChangeCharacterAnimation("buy01", false, false));
		}
		manager.ChangeState(new CharacterStateIdle());
	}

	public override void Leave()
	{
		// Invokes the after-gather callback only in the DoAction case, and only if the animal's
		// data still exists.
		if (actionState == ActionState.DoAction && livestockCtrl.GetData() != null)
		{
			afterGatherHandler();
		}
	}

	private enum ActionState {
		None,
		DoAction,
		SyncAction,
	}
}
