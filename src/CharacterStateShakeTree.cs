/*
 * Shakes a tree with equipment 21014, equipping it first unless it is already held, and turns
 * toward the tree. The local player deselects the tree, triggers its shake and plays the animation
 * as DoAction; others play it as SyncAction. Run always ends in idle.
 */
using System;
using System.Collections;
using QuavaRix.Blueprint;
using UnityEngine;

public class CharacterStateShakeTree : CharacterState {
	private TreeController treeCtrl;
	/// <summary>
	/// Only DoAction, set in the local player's branch, makes Leave unequip the tool.
	/// </summary>
	private ActionState actionState;
	private Core.Action actionHandler;
	public CharacterStateShakeTree(TreeController treeCtrl, Core.Action actionHandler) : base(E_CHARACTER_STATE.SHAKE_TREE) {
		this.treeCtrl = treeCtrl;
		this.actionHandler = actionHandler;
	}

	public override void Leave() {
		if (actionState == ActionState.DoAction) {
			CharacterHelper.UnequipTool(character, false);
		}
		// Unlike the unequip above, the handler runs in every case, including SyncAction and None.
		if (actionHandler != null) {
			actionHandler();
		}
	}

	public override IEnumerator Run() {
		GameObject target = treeCtrl.GetGameObject();
		character.UpdateTargetAngle(target.transform.position);
		CharacterBase.EquipmentResource tool = character.GetEquippedTool();
		if (tool == null || tool.equipmentRef.ID != 21014)
		{
			CharacterHelper.EquipTool(character, BlueprintStorage.Instance.Tables.Equipment[21014]);
		}
		if (character is PlayerCharacter) {
			UIManager.Instance.DeselectTarget(target);
			character.UpdateTargetAngle(target.transform.position);
			actionState = ActionState.DoAction;
			treeCtrl.OnShakeTree();
			yield return new StateWaitForSeconds(character.ChangeCharacterAnimation("treeshake01", false, false));
		}
		else {
			actionState = ActionState.SyncAction;
			yield return new StateWaitForSeconds(character.ChangeCharacterAnimation("treeshake01", false, false));
		}
		manager.ChangeState(new CharacterStateIdle());
	}
	private enum ActionState {
		None,
		DoAction,
		SyncAction,
	}
}
